# Stand-in for the OMDb API, which can't be reached here: the service's requests come
# through App.config's proxy, and ?t=<title> is answered from omdb.json.
import json, os
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit, parse_qs

movies = json.load(open(os.path.join(os.path.dirname(__file__), "omdb.json")))

class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        title = parse_qs(urlsplit(self.path).query).get("t", [""])[0].lower()
        movie = next((m for m in movies if m["Title"].lower() == title), {"Response": "False", "Error": "Movie not found!"})
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.end_headers()
        self.wfile.write(json.dumps(movie).encode())

HTTPServer(("127.0.0.1", 8081), Handler).serve_forever()
