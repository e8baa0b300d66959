#!/usr/bin/env bash
# Stands in for the MS SQL Server host: installs and starts MariaDB from Debian's packages and makes
# the MTScada database with its user.
set -e
if ! command -v mariadbd >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
service mariadb start
mariadb -e "CREATE DATABASE IF NOT EXISTS MTScada;
CREATE USER IF NOT EXISTS 'mtscada'@'localhost' IDENTIFIED BY 'mtscada';
GRANT ALL PRIVILEGES ON MTScada.* TO 'mtscada'@'localhost';"
