"""Stand-in for the author's web site, www.toolsite.example, which can't be reached from here.

It serves the two addresses that the program uses:
  GET  /softwareUpdate/weixinpay.png  the WeChat-pay QR code (here a blank placeholder PNG)
  POST /php/usagecount.php            machinename=...; counts the posts per machine name, keeps the
                                      counts in usagecount.json beside this file, prints each post
                                      and answers with the new count
The program reaches it unchanged as an HTTP proxy: start this on a port, then the program with
http_proxy=http://127.0.0.1:PORT. Requests then carry the full http://www.toolsite.example/...
address in their first line.

Usage: python3 stubs/toolsite.py [PORT]   (default 8080; binds 127.0.0.1 only)
"""
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
COUNTS = os.path.join(HERE, "usagecount.json")


class ToolSite(BaseHTTPRequestHandler):
    def do_GET(self):
        if urlsplit(self.path).path != "/softwareUpdate/weixinpay.png":
            self.send_error(404)
            return
        with open(os.path.join(HERE, "softwareUpdate", "weixinpay.png"), "rb") as f:
            self.reply("image/png", f.read())

    def do_POST(self):
        if urlsplit(self.path).path != "/php/usagecount.php":
            self.send_error(404)
            return
        data = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        name = parse_qs(data, keep_blank_values=True).get("machinename", [""])[0]
        counts = {}
        if os.path.exists(COUNTS):
            with open(COUNTS, encoding="utf-8") as f:
                counts = json.load(f)
        counts[name] = counts.get(name, 0) + 1
        with open(COUNTS, "w", encoding="utf-8") as f:
            json.dump(counts, f, ensure_ascii=False, indent=1)
        print("usagecount: machinename=%s count=%d" % (name, counts[name]), flush=True)
        self.reply("text/plain; charset=utf-8", str(counts[name]).encode("utf-8"))

    def reply(self, content_type, body):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
    print("toolsite stand-in on 127.0.0.1:%d" % port, flush=True)
    HTTPServer(("127.0.0.1", port), ToolSite).serve_forever()
