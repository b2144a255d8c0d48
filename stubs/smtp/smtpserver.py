#!/usr/bin/env python3
"""Stand-in for the support mail's SMTP server (SupportMail.cs sends with STARTTLS).

A small local SMTP server from Python's standard library only (socketserver, ssl): it offers
STARTTLS with a certificate it makes for localhost (with openssl) on the first start, and stores
each mail it receives as a file NNNN.eml in the mail folder.

    python3 smtpserver.py [--host 127.0.0.1] [--port 1025] [--folder mails] [--certs certs]

It prints "ready <port> <certificate>" once it listens and runs until it is ended.
"""
import argparse
import os
import socketserver
import ssl
import subprocess
import sys
import threading
import warnings


def make_certificate(folder):
    """Makes a self-signed certificate for localhost in the folder, unless one is there."""
    os.makedirs(folder, exist_ok=True)
    cert = os.path.join(folder, "localhost.crt")
    key = os.path.join(folder, "localhost.key")
    if not (os.path.exists(cert) and os.path.exists(key)):
        subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650",
                        "-keyout", key, "-out", cert, "-subj", "/CN=localhost",
                        "-addext", "subjectAltName=DNS:localhost,IP:127.0.0.1"],
                       check=True, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)
    return cert, key


class MailFolder:
    """Numbers the mails; each is written to a temporary name first, so a file NNNN.eml is whole."""

    def __init__(self, folder):
        os.makedirs(folder, exist_ok=True)
        self.folder = folder
        self.lock = threading.Lock()

    def store(self, data):
        with self.lock:
            number = len([n for n in os.listdir(self.folder) if n.endswith(".eml")]) + 1
            name = os.path.join(self.folder, "%04d.eml" % number)
            with open(name + ".part", "wb") as f:
                f.write(data)
            os.replace(name + ".part", name)
        return name


class SmtpHandler(socketserver.StreamRequestHandler):
    def reply(self, text):
        self.wfile.write((text + "\r\n").encode("ascii"))
        self.wfile.flush()

    def handle(self):
        tls = False
        sender, recipients = None, []
        self.reply("220 localhost SMTP stand-in ready")
        while True:
            line = self.rfile.readline()
            if not line:
                return
            command = line.decode("utf-8", "replace").rstrip("\r\n")
            verb = command.split(" ", 1)[0].upper()
            if verb == "EHLO":
                self.reply("250-localhost")
                if not tls:
                    self.reply("250-STARTTLS")
                self.reply("250-8BITMIME")
                self.reply("250 SIZE 52428800")
            elif verb == "HELO":
                self.reply("250 localhost")
            elif verb == "STARTTLS" and not tls:
                self.reply("220 Ready to start TLS")
                self.connection = self.server.context.wrap_socket(self.connection, server_side=True)
                self.rfile = self.connection.makefile("rb")
                self.wfile = self.connection.makefile("wb")
                tls = True
                sender, recipients = None, []
            elif verb == "MAIL":
                sender, recipients = command[10:].strip(), []
                self.reply("250 OK")
            elif verb == "RCPT":
                if sender is None:
                    self.reply("503 MAIL first")
                else:
                    recipients.append(command[8:].strip())
                    self.reply("250 OK")
            elif verb == "DATA":
                if not recipients:
                    self.reply("503 RCPT first")
                    continue
                self.reply("354 End data with <CR><LF>.<CR><LF>")
                lines = []
                while True:
                    data = self.rfile.readline()
                    if not data or data in (b".\r\n", b".\n"):
                        break
                    lines.append(data[1:] if data.startswith(b"..") else data)
                name = self.server.mails.store(b"".join(lines))
                print("stored %s from %s to %s%s" % (name, sender, ", ".join(recipients), " (TLS)" if tls else ""), flush=True)
                sender, recipients = None, []
                self.reply("250 OK stored")
            elif verb == "RSET":
                sender, recipients = None, []
                self.reply("250 OK")
            elif verb == "NOOP":
                self.reply("250 OK")
            elif verb == "QUIT":
                self.reply("221 Bye")
                return
            else:
                self.reply("502 Command not implemented")


class SmtpServer(socketserver.ThreadingMixIn, socketserver.TCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    parser = argparse.ArgumentParser(description="SMTP stand-in with STARTTLS that stores each mail as a file")
    parser.add_argument("--host", default="127.0.0.1")
    parser.add_argument("--port", type=int, default=1025)
    parser.add_argument("--folder", default=os.path.join(here, "mails"))
    parser.add_argument("--certs", default=os.path.join(here, "certs"))
    args = parser.parse_args()

    cert, key = make_certificate(args.certs)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(cert, key)
    # Mono's SmtpClient asks for TLS 1.0 (SslProtocols.Default), which OpenSSL 3 refuses at its
    # default security level
    context.set_ciphers("DEFAULT:@SECLEVEL=0")
    with warnings.catch_warnings():
        warnings.simplefilter("ignore", DeprecationWarning)
        context.minimum_version = ssl.TLSVersion.TLSv1
    server = SmtpServer((args.host, args.port), SmtpHandler)
    server.context = context
    server.mails = MailFolder(args.folder)
    print("ready %d %s" % (server.server_address[1], cert), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    sys.exit(main())
