#!/usr/bin/env python3
"""Stand-in for the ZendaTec licence server (http://www.zendatec.example/license/activate/).

The real server can't be reached. This one answers every request with the XML that
Licensing.License.activateZendaTecLicense reads, and always refuses: the command is never
"Activate", the licence type is "trial" and its expiration lies in the past.

Start: python3 stubs/license_server.py [PORT]   (default 8765, on 127.0.0.1)
then start the program with http_proxy=http://127.0.0.1:PORT so that its request comes here.
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

REFUSAL = b"""<?xml version="1.0" encoding="utf-8"?>
<response>
  <key></key>
  <status>refused</status>
  <licenseType>trial</licenseType>
  <licenseExpiration>1/1/2000</licenseExpiration>
  <message>No licence is registered for that username and password.</message>
  <command>Refuse</command>
</response>
"""


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(REFUSAL)))
        self.end_headers()
        self.wfile.write(REFUSAL)

    do_POST = do_GET


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    HTTPServer(("127.0.0.1", port), Handler).serve_forever()
