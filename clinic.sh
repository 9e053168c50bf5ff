#!/bin/bash
# ./clinic.sh test: installs what is missing, builds the site and runs its tests.
# ./clinic.sh start: installs what is missing, builds the site and serves it at http://127.0.0.1:8080/ until stopped.
set -e
cd "$(dirname "$0")"
packages="mono-complete mono-fastcgi-server4 nginx-light sqlite3 python3-aiosmtpd openssl"
dpkg -s $packages > /dev/null 2>&1 || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $packages; }
mkdir -p run
certificate=/usr/local/share/ca-certificates/clinic-smtp.crt
key=/etc/ssl/private/clinic-smtp.key
if [ ! -f $key ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost -keyout $key -out $certificate
    update-ca-certificates
fi
/usr/bin/python3 stubs/smtp_server.py src/CALMEMEX/Web.config run/maildir $certificate $key &
trap 'kill $(jobs -p) 2> /dev/null' EXIT
case "$1" in
    test)
        dotnet test src/CALMEMEX.Tests
        ;;
    start)
        dotnet build src/CALMEMEX
        [ -f src/CALMEMEX/App_Data/clinic.db ] || sqlite3 src/CALMEMEX/App_Data/clinic.db < src/CALMEMEX/App_Data/schema.sql
        fastcgi-mono-server4 /applications=/:$PWD/src/CALMEMEX /socket=tcp:127.0.0.1:9000 &
        nginx -c $PWD/host/nginx.conf -p $PWD/run/
        ;;
esac
