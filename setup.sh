#!/bin/bash
# Installs, as root, the Debian packages that the build, the tests and the programs need.
set -e
export DEBIAN_FRONTEND=noninteractive
apt-get update
apt-get install -y --no-install-recommends mono-devel libgdiplus xvfb xauth mariadb-server gcc fonts-dejavu-core fonts-liberation
# Mono draws forms in Microsoft Sans Serif, which is not here. Fontconfig would give DejaVu Sans, whose lines are
# taller than the Font.Height Mono lays text out by, so a MonthCalendar draws no days: give Liberation Sans instead.
cat > /etc/fonts/conf.d/99-microsoft-sans-serif.conf <<'XML'
<?xml version="1.0"?>
<!DOCTYPE fontconfig SYSTEM "fonts.dtd">
<fontconfig>
	<alias binding="same">
		<family>Microsoft Sans Serif</family>
		<prefer><family>Liberation Sans</family></prefer>
	</alias>
</fontconfig>
XML
