#!/usr/bin/env bash
# Installs from Debian's packages what the build, the content build and a run of Mückenjagd need.
# Safe to run again.
set -euo pipefail
[ "$(id -u)" = 0 ] && sudo= || sudo=sudo
packages=(libsdl2-2.0-0 libopenal-dev libgl1-mesa-dri ffmpeg libfreeimage-dev fontconfig fonts-comic-neue xvfb xauth xautomation)
if ! dpkg -s "${packages[@]}" >/dev/null 2>&1; then
    $sudo apt-get update
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y --no-install-recommends "${packages[@]}"
fi
# mgcb calls ffmpeg and ffprobe under these names to build the sounds and songs
$sudo ln -sf "$(command -v ffmpeg)" /usr/local/bin/mgcb-ffmpeg
$sudo ln -sf "$(command -v ffprobe)" /usr/local/bin/mgcb-ffprobe
# The sprite fonts ask for "Comic Sans MS", and mgcb takes only a font whose family has that name:
# Comic Neue, its free look-alike, gets it as a second family name
if [ ! -f /etc/fonts/conf.d/60-comic-sans-ms.conf ]; then
    $sudo tee /etc/fonts/conf.d/60-comic-sans-ms.conf >/dev/null <<'CONF'
<?xml version="1.0"?>
<!DOCTYPE fontconfig SYSTEM "fonts.dtd">
<fontconfig>
  <match target="scan">
    <test name="family"><string>Comic Neue</string></test>
    <edit name="family" mode="append"><string>Comic Sans MS</string></edit>
  </match>
</fontconfig>
CONF
    $sudo fc-cache -f
fi
