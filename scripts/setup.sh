#!/usr/bin/env bash
# Installs the Debian packages the project needs (run as root). Safe to run again.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
apt-get update -q
apt-get install -y -q --no-install-recommends \
  mono-complete mono-fastcgi-server4 nginx-light mariadb-server
