#!/usr/bin/env python3
"""Stand-in for the search services that Research! and Google.Search ask, none of which can be
reached here: Google web search (www.google.com, www.google.co.uk), Google's toolbar rank query
(toolbarqueries.google.com) and Yahoo Site Explorer (siteexplorer.search.yahoo.com).
It is an HTTP proxy on 127.0.0.1 that answers them from the small web in web.json beside it.
Start: python3 stubs/search_server.py PORT, then the program with http_proxy=http://127.0.0.1:PORT
"""
import html
import json
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit


def address(url):
    """Addresses compare without http:// and without a trailing slash."""
    url = url.strip()
    if url.startswith("http://"):
        url = url[len("http://"):]
    return url.rstrip("/")


def domain(url):
    return url.split("/")[0]


def words(text):
    return re.findall(r"\w+", text.lower())


with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "web.json")) as web:
    PAGES = json.load(web)
for page in PAGES:
    page["address"] = address(page["address"])
    page["links"] = {address(link) for link in page["links"]}


def pagerank(damping=0.85, rounds=100):
    known = [page["address"] for page in PAGES]
    rank = dict.fromkeys(known, 1.0 / len(known))
    for _ in range(rounds):
        new = dict.fromkeys(known, (1 - damping) / len(known))
        for page in PAGES:
            targets = [link for link in page["links"] if link in new] or known
            for target in targets:
                new[target] += damping * rank[page["address"]] / len(targets)
        rank = new
    return rank


RANK = pagerank()
TOP = max(RANK.values())


def holds_phrase(text, phrase):
    return (" %s " % phrase) in (" %s " % " ".join(words(text)))


def hits(query):
    query = query.strip()
    link = re.match(r"link:\s*(.*)$", query)
    if link:
        target = address(link.group(1))
        found = [page for page in PAGES if target in page["links"]]
    elif len(query) > 1 and query.startswith('"') and query.endswith('"'):
        phrase = " ".join(words(query))
        found = [page for page in PAGES
                 if holds_phrase(page["title"], phrase) or holds_phrase(page["text"], phrase)]
    else:
        wanted = set(words(query))
        found = [page for page in PAGES if wanted <= set(words(page["title"] + " " + page["text"]))]
    return sorted(found, key=lambda page: -RANK[page["address"]])


def web_search(query, start):
    found = hits(query)
    if not found:
        return "<p>Your search - <b>%s</b> - did not match any documents.</p>" % html.escape(query)
    shown = found[start:start + 10]
    lines = ["<p>Results <b>%d</b> - <b>%d</b> of about <b>%d</b> for <b>%s</b></p>"
             % (start + 1, start + len(shown), len(found), html.escape(query))]
    for page in shown:
        lines.append('<h3 class="r"><a href="http://%s">%s</a></h3>' % (page["address"], html.escape(page["title"])))
        lines.append('<div class="s">%s<br><cite>%s - </cite></div>' % (html.escape(page["text"]), page["address"]))
    return "\n".join(lines)


def toolbar_rank(query):
    url = address(query[len("info:"):] if query.startswith("info:") else query)
    if url not in RANK:
        return ""
    return "Rank_1:1:%d" % int(10 * RANK[url] / TOP + 0.5)


def site_explorer(url):
    url = address(url)
    inlinks = [page for page in PAGES if url in page["links"] and domain(page["address"]) != domain(url)]
    return "<p>Inlinks (%d)</p>" % len(inlinks)


class SearchProxy(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        host = url.hostname or self.headers.get("Host", "").split(":")[0]
        query = {name: values[0] for name, values in parse_qs(url.query).items()}
        body = None
        if url.path == "/search":
            if host in ("www.google.com", "www.google.co.uk"):
                body = web_search(query.get("q", ""), int(query.get("start", "0")))
            elif host == "toolbarqueries.google.com":
                body = toolbar_rank(query.get("q", ""))
            elif host == "siteexplorer.search.yahoo.com":
                body = site_explorer(query.get("p", ""))
        if body is None:
            self.send_error(404)
            return
        data = body.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), SearchProxy).serve_forever()
