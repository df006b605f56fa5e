#!/usr/bin/env bash
# Stand-in for the release page that Version_update_check reads: serves stubs/release-page
# on 127.0.0.1, so that http://127.0.0.1:PORT/NDT_TOOLS lists the releases put there.
# Usage: stubs/release-page.sh [PORT]   (8000 by default)
cd "$(dirname "$0")/release-page" && exec python3 -m http.server --bind 127.0.0.1 "${1:-8000}"
