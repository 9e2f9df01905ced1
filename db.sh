#!/usr/bin/env bash
# Starts the local MariaDB and sets up the database robbenrechner with its user and the schema; can be run again.
set -e
cd "$(dirname "$0")"
service mariadb start
mysql -e "CREATE DATABASE IF NOT EXISTS robbenrechner; CREATE USER IF NOT EXISTS 'robbenrechner'@'localhost' IDENTIFIED BY 'robbenrechner'; GRANT ALL ON robbenrechner.* TO 'robbenrechner'@'localhost';"
mysql robbenrechner < src/schema.sql
