# Stand-in for the API under test: an HTTP server on localhost:5000 that answers each POST
# with the body it received, as application/json.
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


class Echo(BaseHTTPRequestHandler):
  protocol_version = "HTTP/1.1"

  def do_POST(self):
    body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
    self.send_response(200)
    self.send_header("Content-Type", "application/json")
    self.send_header("Content-Length", str(len(body)))
    self.end_headers()
    self.wfile.write(body)


ThreadingHTTPServer(("localhost", 5000), Echo).serve_forever()
