#!/usr/bin/env bash
# Installs the Debian packages that are missing, builds the content and the code (the build restores
# the dotnet tools), and runs the tests, which start the game in a window under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"

packages="libsdl2-2.0-0 libopenal-dev libgl1-mesa-dri xvfb xauth libfreeimage-dev libfreetype-dev
          fonts-dejavu-core fontconfig ffmpeg"
missing=$(for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $missing
fi

# No sound card here: OpenAL's null device, else loading a SoundEffect throws.
export ALSOFT_DRIVERS=null
xvfb-run -a -s "-screen 0 800x480x24" dotnet test tests/Tests.csproj
