# Stand-in for the clinic's mail server: an SMTP server on this machine (Debian's python3-aiosmtpd)
# that asks for STARTTLS and the login that Web.config names, and keeps each message as a file in a Maildir.
# Usage: /usr/bin/python3 smtp_server.py <Web.config> <Maildir folder> <certificate> <key>
import signal
import ssl
import sys
import xml.etree.ElementTree as ET
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult

config, maildir, certificate, key = sys.argv[1:5]
settings = {e.get('key'): e.get('value') for e in ET.parse(config).iter('add') if e.get('key')}
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.minimum_version = ssl.TLSVersion.TLSv1
context.set_ciphers('DEFAULT:@SECLEVEL=0')
context.load_cert_chain(certificate, key)


def authenticator(server, session, envelope, mechanism, auth_data):
    valid = auth_data.login.decode() == settings['username'] and auth_data.password.decode() == settings['password']
    return AuthResult(success=valid, handled=False)


Controller(Mailbox(maildir), hostname='localhost', port=int(settings['port']), tls_context=context,
           require_starttls=True, authenticator=authenticator, auth_required=True).start()
signal.pause()
