#!/usr/bin/env bash
# Starts MariaDB when it is not running, sets the old_mode that MySql.Data 6.9 needs, creates the
# database rms_prod and its user rms (as in the connection strings) and loads the schema.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! mysqladmin ping --silent >/dev/null 2>&1; then
  service mariadb start >/dev/null
  for _ in $(seq 1 30); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
mysql -u root <<'SQL'
SET GLOBAL old_mode = 'NO_NULL_COLLATION_IDS';
CREATE DATABASE IF NOT EXISTS rms_prod DEFAULT CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'rms'@'localhost' IDENTIFIED BY 'rms';
CREATE USER IF NOT EXISTS 'rms'@'127.0.0.1' IDENTIFIED BY 'rms';
GRANT ALL PRIVILEGES ON rms_prod.* TO 'rms'@'localhost';
GRANT ALL PRIVILEGES ON rms_prod.* TO 'rms'@'127.0.0.1';
SQL
mysql -u root rms_prod < appBLL/schema.sql
