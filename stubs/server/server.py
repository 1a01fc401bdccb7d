#!/usr/bin/env python3
"""Stand-in for the servers the program calls, which these machines can't reach.

One process on 127.0.0.1 that the program reaches as its http_proxy / https_proxy:
plain http arrives as "GET http://host/path", https as "CONNECT host:443" and then TLS
with a certificate signed by a CA made here with openssl (trusted through cert-sync).

  ad.dalmerex.example        the maker's member server: the membership (licence) check, which
                             always refuses; error reports; backups; agency logos
  dalmerex.example           the update version        updates.example  the shortcut file (https)
  shopping.naver.com,        shopping result pages (PC: 4 ads a page, mobile: 8)
  m.shopping.naver.com
  searchad.naver.com         advertiser sign-in pages (an ad and sign-in service: a plain stand-in)
  atower.searchad.naver.com  session -> token pair, refresh, balance
  manage.searchad.naver.com  ad group channel keys, bid estimates

Answers are computed from the data folder, copied to the state folder at start, so a delete
never touches the repo. Error reports and membership requests are recorded in the state folder.
"""
import argparse
import html
import json
import os
import secrets
import shutil
import socketserver
import ssl
import statistics
import subprocess
import threading
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

TLS_HOSTS = ["searchad.naver.com", "atower.searchad.naver.com", "manage.searchad.naver.com", "updates.example"]
STATE = ""
sessions = {}   # session cookie -> account id
tokens = {}     # token -> account id
refresh = {}    # refresh token -> account id
lock = threading.Lock()


def data():
    with open(os.path.join(STATE, "data.json"), encoding="utf-8") as f:
        return json.load(f)


def record(name, entry):
    with lock, open(os.path.join(STATE, name), "a", encoding="utf-8") as f:
        f.write(json.dumps(entry, ensure_ascii=False) + "\n")


def make_certificates(folder):
    """A CA and one server certificate for the https hosts, made once per folder."""
    os.makedirs(folder, exist_ok=True)
    ca, key = os.path.join(folder, "ca.crt"), os.path.join(folder, "ca.key")
    crt, hkey = os.path.join(folder, "host.crt"), os.path.join(folder, "host.key")
    if os.path.exists(crt):
        return crt, hkey

    def run(*args):
        subprocess.run(["openssl", *args], check=True, capture_output=True)
    run("req", "-x509", "-newkey", "rsa:2048", "-nodes", "-keyout", key, "-out", ca, "-days", "3650",
        # a subject of its own: the trust store files a CA by its subject
        "-subj", "/CN=DalmeRex stand-in CA " + secrets.token_hex(4), "-addext", "basicConstraints=critical,CA:TRUE",
        "-addext", "keyUsage=critical,keyCertSign,cRLSign")
    csr, ext = os.path.join(folder, "host.csr"), os.path.join(folder, "host.ext")
    with open(ext, "w") as f:
        f.write("subjectAltName=" + ",".join("DNS:" + h for h in TLS_HOSTS) + "\n"
                "basicConstraints=CA:FALSE\nkeyUsage=digitalSignature,keyEncipherment\n"
                "extendedKeyUsage=serverAuth\n")
    run("req", "-newkey", "rsa:2048", "-nodes", "-keyout", hkey, "-out", csr, "-subj", "/CN=" + TLS_HOSTS[0])
    run("x509", "-req", "-in", csr, "-CA", ca, "-CAkey", key, "-CAcreateserial", "-out", crt,
        "-days", "800", "-extfile", ext)
    return crt, hkey


def backup_dir(mb_id, *parts):
    return os.path.join(STATE, "backup", os.path.basename(mb_id), "naver", *[os.path.basename(p) for p in parts])


def account_of_token(headers):
    auth = headers.get("Authorization", "")
    return tokens.get(auth[len("Bearer "):]) if auth.startswith("Bearer ") else None


def new_token_pair(account):
    token, refresh_token = secrets.token_hex(16), secrets.token_hex(16)
    tokens[token], refresh[refresh_token] = account, account
    return {"token": token, "refreshToken": refresh_token}


def page(title, body):
    return ("<!DOCTYPE html><html><head><meta charset='utf-8'><title>%s</title></head><body>%s</body></html>"
            % (html.escape(title), body))


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    tunnel_host = None

    def log_message(self, fmt, *args):
        pass

    def do_CONNECT(self):
        self.send_response(200, "Connection Established")
        self.end_headers()
        self.tunnel_host = self.path.split(":")[0]
        conn = self.server.tls.wrap_socket(self.connection, server_side=True)
        self.connection = conn
        self.rfile = conn.makefile("rb", -1)
        self.wfile = socketserver._SocketWriter(conn)
        self.close_connection = False

    def do_GET(self):
        self.dispatch("GET")

    def do_POST(self):
        self.dispatch("POST")

    def do_PUT(self):
        self.dispatch("PUT")

    def reply(self, status, body=b"", content_type="application/json; charset=utf-8", headers=()):
        if isinstance(body, (dict, list)):
            body = json.dumps(body, ensure_ascii=False)
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        for name, value in headers:
            self.send_header(name, value)
        self.end_headers()
        self.wfile.write(body)

    def redirect(self, location, headers=()):
        self.reply(302, b"", "text/plain", [("Location", location), *headers])

    def send_file(self, path):
        if not os.path.isfile(path):
            return self.reply(404, {"error": "not found"})
        with open(path, "rb") as f:
            self.reply(200, f.read(), "application/octet-stream")

    def dispatch(self, method):
        url = urllib.parse.urlsplit(self.path)
        host = url.hostname or self.tunnel_host or self.headers.get("Host", "").split(":")[0]
        self.query = {k: v[0] for k, v in urllib.parse.parse_qs(url.query, keep_blank_values=True).items()}
        length = int(self.headers.get("Content-Length") or 0)
        self.body = self.rfile.read(length).decode("utf-8") if length else ""
        self.cookies = dict(c.strip().split("=", 1) for c in self.headers.get("Cookie", "").split(";") if "=" in c)
        path = urllib.parse.unquote(url.path)
        route = ROUTES.get(host)
        if route is None:
            return self.reply(502, {"error": "no stand-in for " + host})
        route(self, method, path)

    # ---- the maker's servers (plain http; the shortcut file https) ----
    def member_server(self, method, path):
        q = self.query
        if path == "/cs/searchmb.php":
            # the product's licence check: the stand-in always refuses
            record("searchmb.log", {"id": q.get("id", ""), "pw": q.get("pw", "")})
            return self.reply(200, {"result": "01", "message": data()["refusal"], "user": []})
        if path == "/cs/set_err.php":
            record("set_err.log", {"mb_id": q.get("mb_id", ""), "str": q.get("str", "")})
            return self.reply(200, {"result": "01"})
        if path == "/cs/import.php":
            folder = backup_dir(q.get("mb_id", ""))
            dirs = sorted(os.listdir(folder)) if os.path.isdir(folder) else []
            answer = {"result": "02" if dirs else "01", "cnt": len(dirs)}
            for i, d in enumerate(dirs):
                info = os.path.join(folder, d, "info.txt")
                answer["file%d" % i] = open(info, encoding="utf-8").readline().strip() if os.path.exists(info) else d
                answer["date%d" % i] = d
            return self.reply(200, answer)
        if path == "/cs/import_log.php":
            folder = backup_dir(q.get("mb_id", ""), q.get("dir", ""))
            if not os.path.isdir(folder):
                return self.reply(200, {"result": "01", "cnt": 0})
            files = sorted(os.listdir(folder))
            answer = {"result": "02", "cnt": len(files)}
            answer.update({"log%d" % i: f for i, f in enumerate(files)})
            return self.reply(200, answer)
        if path == "/cs/delete_log.php":
            folder = backup_dir(q.get("mb_id", ""), q.get("dir", ""))
            if not os.path.isdir(folder):
                return self.reply(200, {"result": "02"})
            shutil.rmtree(folder)
            return self.reply(200, {"result": "01"})
        parts = path.strip("/").split("/")
        if parts[:2] == ["data", "backup"] and len(parts) == 6 and parts[3] == "naver":
            return self.send_file(backup_dir(parts[2], parts[4], parts[5]))
        if parts[:2] == ["data", "member"] and len(parts) == 3:
            return self.send_file(os.path.join(STATE, "member", os.path.basename(parts[2])))
        self.reply(404, {"error": "not found"})

    def update_server(self, method, path):
        if path == "/update/naver/update.php":
            return self.reply(200, {"version": data()["version"]})
        self.reply(404, {"error": "not found"})

    def download_server(self, method, path):
        if path.startswith("/update/naver/"):
            return self.send_file(os.path.join(STATE, "update", os.path.basename(path)))
        self.reply(404, {"error": "not found"})

    # ---- shopping search pages (plain http) ----
    def shopping(self, method, path, per_page, mobile):
        if path != "/search/all.nhn":
            return self.reply(404, "", "text/html")
        ids = data()["shopping"].get(self.query.get("query", ""), [])
        page_index = int(self.query.get("pagingIndex", "1") or 1)
        shown = ids[(page_index - 1) * per_page:page_index * per_page]
        if not shown:
            items = ""
        elif mobile:
            items = "<ul class=\"_2klRMnwJXJ\">%s</ul>" % "".join(
                "<li id=\"_sr_lst_%s\">상품 %s</li>" % (i, i) for i in shown)
        else:
            items = "<ul>%s</ul>" % "".join(
                "<li class=\"ad _itemSection\" data-nv-mid=\"%s\">상품 %s</li>" % (i, i) for i in shown)
        self.reply(200, page("쇼핑 검색", items), "text/html; charset=utf-8")

    def shopping_pc(self, method, path):
        self.shopping(method, path, 4, False)

    def shopping_mobile(self, method, path):
        self.shopping(method, path, 8, True)

    # ---- the ad platform (https): a plain stand-in over its data ----
    def searchad(self, method, path):
        account = sessions.get(self.cookies.get("NSID", ""))
        if path == "/" and method == "GET":
            return self.reply(200, self.login_page(""), "text/html; charset=utf-8")
        if path == "/login" and method == "POST":
            form = {k: v[0] for k, v in urllib.parse.parse_qs(self.body).items()}
            known = data()["accounts"].get(form.get("id", ""))
            if not known or known["password"] != form.get("pw"):
                return self.reply(200, self.login_page("아이디 또는 비밀번호를 확인해 주세요."), "text/html; charset=utf-8")
            sid = secrets.token_hex(16)
            sessions[sid] = form["id"]
            return self.redirect("/my-screen", [("Set-Cookie", "NSID=%s; Path=/; Domain=searchad.naver.com" % sid)])
        if path == "/my-screen":
            if account is None:
                return self.redirect("/?autoLogin=true")
            customer = data()["accounts"][account]["customerId"]
            return self.reply(200, page("광고시스템", "<div class=\"board_tit\"><a href=\"/my-screen\">%s(%s)</a></div>"
                                        % (html.escape(account), customer)), "text/html; charset=utf-8")
        if path == "/logout":
            return self.reply(200, page("로그아웃", "<p>로그아웃 하시겠습니까?</p><button class=\"mat-gray\" "
                                        "onclick=\"location.href='/logout/confirm'\">로그아웃</button>"),
                              "text/html; charset=utf-8")
        if path == "/logout/confirm":
            sessions.pop(self.cookies.get("NSID", ""), None)
            return self.redirect("/?autoLogin=true", [("Set-Cookie", "NSID=; Path=/; Domain=searchad.naver.com; Max-Age=0")])
        self.reply(404, page("없음", "404"), "text/html; charset=utf-8")

    def login_page(self, message):
        return page("검색광고 로그인", "<a class=\"naver_login_btn\" href=\"#login\">네이버 아이디로 로그인</a>"
                    "<p class=\"error\">%s</p><form id=\"login\" method=\"post\" action=\"/login\">"
                    "<input name=\"id\" id=\"id\" autofocus><input name=\"pw\" id=\"pw\" type=\"password\">"
                    "<button type=\"submit\" id=\"log.login\">로그인</button></form>" % html.escape(message))

    def atower(self, method, path):
        if path == "/auth/enigma":
            account = sessions.get(self.cookies.get("NSID", ""))
            if account is None:
                return self.reply(401, {"error": "no session"})
            return self.reply(200, new_token_pair(account))
        if path == "/auth/local/extend" and method == "PUT":
            account = refresh.pop(self.query.get("refreshToken", ""), None)
            if account is None:
                return self.reply(401, {"error": "invalid refresh token"})
            return self.reply(200, new_token_pair(account))
        if path.startswith("/api/managed-customers/"):
            account = account_of_token(self.headers)
            known = data()["accounts"].get(account or "", {})
            if known.get("customerId") != path.rsplit("/", 1)[1] or "refundableAmt" not in known:
                return self.reply(403 if account is None else 500, {"error": "no balance"})
            return self.reply(200, {"customerId": known["customerId"], "account": {"refundableAmt": known["refundableAmt"]}})
        self.reply(404, {"error": "not found"})

    def manage(self, method, path):
        if account_of_token(self.headers) is None:
            return self.reply(401, {"error": "no token"})
        if path.startswith("/api/ncc/adgroups/"):
            group = data()["adgroups"].get(path.rsplit("/", 1)[1])
            return self.reply(200, group) if group else self.reply(404, {"error": "no ad group"})
        estimate = {"/api/estimate/exposure-minimum-bid/id": min,
                    "/api/estimate/median-bid/id": lambda bids: int(statistics.median(bids))}.get(path)
        if estimate and method == "POST":
            ask = json.loads(self.body)
            bids = data()["keywords"].get(ask["items"][0], {}).get(ask["device"], [])
            if not bids:
                return self.reply(404, {"error": "no keyword"})
            return self.reply(200, {"device": ask["device"], "estimate": [{"keyword": ask["items"][0], "bid": estimate(bids)}]})
        self.reply(404, {"error": "not found"})


ROUTES = {
    "ad.dalmerex.example": Handler.member_server,
    "dalmerex.example": Handler.update_server,
    "updates.example": Handler.download_server,
    "shopping.naver.com": Handler.shopping_pc,
    "m.shopping.naver.com": Handler.shopping_mobile,
    "searchad.naver.com": Handler.searchad,
    "atower.searchad.naver.com": Handler.atower,
    "manage.searchad.naver.com": Handler.manage,
}


def main():
    global STATE
    here = os.path.dirname(os.path.abspath(__file__))
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=8899)
    parser.add_argument("--data", default=os.path.join(here, "data"))
    parser.add_argument("--state", required=True)
    parser.add_argument("--certs", default=os.path.join(here, ".ca"))
    args = parser.parse_args()
    STATE = args.state
    shutil.copytree(args.data, STATE, dirs_exist_ok=True)
    crt, key = make_certificates(args.certs)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.daemon_threads = True
    server.handle_error = lambda request, address: None
    server.tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    server.tls.load_cert_chain(crt, key)
    server.serve_forever()


if __name__ == "__main__":
    main()
