#!/bin/bash
# Installs, as root, the Debian packages that the build, the tests and the programs need.
set -e
export DEBIAN_FRONTEND=noninteractive
apt-get update
apt-get install -y --no-install-recommends mono-devel libgdiplus xvfb xauth mariadb-server gcc fonts-dejavu-core
