#!/bin/bash
# Installs, as root, the Debian packages that the build, the tests and the programs need.
set -e
export DEBIAN_FRONTEND=noninteractive
apt-get update
apt-get install -y --no-install-recommends mono-devel libgdiplus xvfb xauth mariadb-server gcc fonts-dejavu-core \
    fonts-liberation
# The forms were laid out in Microsoft Sans Serif, Mono's default font (AutoScaleBaseSize 5 x 13). Debian has no such
# font and fontconfig gives DejaVu Sans, which is wider and taller: Mono widens every form, and a MonthCalendar, whose
# cells are Font.Height high, draws no days. Liberation Sans, of Arial's metrics, measures 5 x 13 again.
cat > /etc/fonts/conf.d/35-microsoft-sans-serif.conf <<'EOF'
<?xml version="1.0"?>
<!DOCTYPE fontconfig SYSTEM "urn:fontconfig:fonts.dtd">
<fontconfig>
  <alias binding="same">
    <family>Microsoft Sans Serif</family>
    <prefer><family>Liberation Sans</family></prefer>
  </alias>
</fontconfig>
EOF
