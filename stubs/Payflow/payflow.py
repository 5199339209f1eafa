"""Stand-in for the Payflow Pro payment gateway (a billing service not to be had here).

The payment pages POST name=value pairs to vcPfurl and read RESULT, PNREF, RESPMSG and the other
fields of the reply. Every charge is declined (RESULT=12) unless a test's own call to
POST /approve-next has set the next answer to approved. GET /last gives the last request's body.
"""
import sys
from datetime import datetime, timedelta
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

state = {"approve": 0, "count": 0, "last": ""}


class Gateway(BaseHTTPRequestHandler):
    def reply(self, text):
        body = text.encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/namevalue")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        self.reply(state["last"])

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8", "replace")
        if self.path.startswith("/approve-next"):
            state["approve"] += 1
            return self.reply("OK")
        state["last"] = body
        state["count"] += 1
        n = state["count"]
        if state["approve"] > 0:
            state["approve"] -= 1
            now = datetime.now()
            self.reply("RESULT=0&PNREF=V%08d&RESPMSG=Approved&RPREF=R%08d&PROFILEID=RT%08d&TRXPNREF=V%08d"
                       "&NEXTPAYMENT=%s&P_TRANSTIME=%s&STATUS=ACTIVE" % (n, n, n, n, (now + timedelta(days=30)).strftime("%m%d%Y"),
                                                                        now.strftime("%Y-%m-%d %H:%M:%S")))
        else:
            self.reply("RESULT=12&PNREF=V%08d&RESPMSG=Declined" % n)

    def log_message(self, *args):
        pass


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8081), Gateway).serve_forever()
