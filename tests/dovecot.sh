#!/usr/bin/env bash
# Starts Debian's dovecot as a throwaway IMAP server for runs and tests: 127.0.0.1, port 10143
# (plain, LOGIN allowed without TLS) and port 10993 (implicit TLS, self-signed certificate
# cert.pem), users user1..user9 with password pass1234, everything under /tmp/rensatec-dovecot.
# Running it again restarts its own instance. Exits once the server listens.
set -u
D=${RENSATEC_DOVECOT_DIR:-/tmp/rensatec-dovecot}
mkdir -p "$D/run" "$D/mail" || exit 1
if [ -f "$D/run/master.pid" ]; then
  kill "$(cat "$D/run/master.pid")" 2>/dev/null
  for i in $(seq 50); do [ -f "$D/run/master.pid" ] || break; sleep 0.1; done
fi
[ -f "$D/cert.pem" ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 \
  -addext "subjectAltName=IP:127.0.0.1,DNS:127.0.0.1,DNS:localhost" -keyout "$D/key.pem" -out "$D/cert.pem" 2>/dev/null || exit 1
: > "$D/users"
for u in user1 user2 user3 user4 user5 user6 user7 user8 user9; do echo "$u:{PLAIN}pass1234::::::" >> "$D/users"; done
uid=$(id -u); gid=$(id -g); me=$(id -un)
# dovecot refuses mail access as root and root as its login user; root runs use its own users.
if [ "$uid" = 0 ]; then uid=$(id -u dovecot); gid=$(id -g dovecot); chown -R dovecot: "$D/mail"; users=""
else users="default_login_user = $me
default_internal_user = $me
default_internal_group = $(id -gn)"; fi
cat > "$D/dovecot.conf" <<EOF
base_dir = $D/run
state_dir = $D/run
log_path = $D/dovecot.log
protocols = imap
listen = 127.0.0.1
$users
ssl = yes
ssl_cert = <$D/cert.pem
ssl_key = <$D/key.pem
disable_plaintext_auth = no
auth_mechanisms = plain login
auth_failure_delay = 0
mail_location = maildir:$D/mail/%u:LAYOUT=fs
first_valid_uid = $uid
namespace inbox {
  inbox = yes
  separator = /
}
passdb {
  driver = passwd-file
  args = scheme=PLAIN username_format=%u $D/users
}
userdb {
  driver = static
  args = uid=$uid gid=$gid home=$D/mail/%u
}
service imap-login {
  chroot =
  inet_listener imap {
    port = 10143
  }
  inet_listener imaps {
    port = 10993
    ssl = yes
  }
}
service anvil {
  chroot =
}
EOF
# Programs reach port 10993 through Mono's TLS, which trusts the PEM files named by subject hash here.
T=${XDG_CONFIG_HOME:-$HOME/.config}/.mono/new-certs/Trust
mkdir -p "$T" && cp "$D/cert.pem" "$T/$(openssl x509 -hash -noout -in "$D/cert.pem").0" || exit 1
dovecot -c "$D/dovecot.conf" </dev/null >/dev/null 2>&1 || { tail -5 "$D/dovecot.log" 2>/dev/null; exit 1; }
for i in $(seq 100); do
  (exec 3<>/dev/tcp/127.0.0.1/10143) 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/10993) 2>/dev/null && exit 0
  sleep 0.1
done
echo "dovecot did not start; see $D/dovecot.log" >&2
exit 1
