# Stand-in for the maker's update server, which can't be had: serves DTXGC's version text, info text
# and update zip from the folder that start.sh lays out, over HTTPS on 443 and HTTP on 80 of this
# machine's loopback address, until it is stopped.
# Usage: python3 server.py FOLDER CERT.pem KEY.pem
import functools
import http.server
import ssl
import sys
import threading

folder, cert, key = sys.argv[1:4]
handler = functools.partial(http.server.SimpleHTTPRequestHandler, directory=folder)

https = http.server.ThreadingHTTPServer(("127.0.0.1", 443), handler)
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(cert, key)
https.socket = context.wrap_socket(https.socket, server_side=True)
threading.Thread(target=https.serve_forever, daemon=True).start()

http.server.ThreadingHTTPServer(("127.0.0.1", 80), handler).serve_forever()
