// Stand-in for the public web client (the site's front end, a host program that is not part of this library), for tests.
// Serves on 127.0.0.1 only the pages the image generators open in Chrome and the elements they wait for and cut out:
// the note card (/seo.movie.note/..., /seo.episode.note/...: div.note-card > div.seo-note-container, 600x315) and the
// ranking (/seo.user.ranking/ID: #ranking-container, 500x400, holding div.items-container), with a poster image
// (/poster.png, 400x200, named by its full address) and some text. Repeated slashes in a path count as one. No dependencies.
// Usage: node server.js PORT
'use strict';
const http = require('http');

const poster = Buffer.from('iVBORw0KGgoAAAANSUhEUgAAAZAAAADICAIAAABJdyC1AAACBUlEQVR42u3UQQkAAAgEwYtjCPtjLFP4EAYmwT420wXwQiQADAvAsADDAjAsAMMCDAvAsAAMCzAsAMMCMCzAsAAMC8CwAMMCMCwAwwIMC8CwAAwLMCwAwwIwLMCwAAwLwLAAwwIwLMCwVAAMC8CwAMMCMCwAwwIMC8CwAAwLMCwAwwIwLMCwAAwLwLAAwwIwLADDAgwLwLAADAswLADDAjAswLAADAvAsADDAjAswLBUAAwLwLAAwwIwLADDAgwLwLAADAswLADDAjAswLAADAvAsADDAjAsAMMCDAvAsAAMCzAsAMMCMCzAsAAMC8CwAMMCMCzAsAAMC8CwAMMCMCwAwwIMC8CwAAwLMCwAwwIwLMCwAAwLwLAAwwIwLADDAgwLwLAADAswLADDAjAswLAADAvAsADDAjAswLAADAvAsADDAjAsAMMCDAvAsAAMCzAsAMMCMCzAsAAMC8CwAMMCMCwAwwIMC8CwAAwLMCwAwwIwLMCwAAwLwLAAwwIwLMCwAAwLwLAAwwIwLADDAgwLwLAADAswLADDAjAswLAADAvAsADDAjAsAMMCDAvAsAAMCzAsAMMCMCzAsAAMC8CwAMMCMCzAsAAMC8CwAMMCMCwAwwIMC8CwAAwLMCwAwwIwLMCwAAwLwLAAwwIwLADDAgwLwLAADAswLADDAjAswLAA7iyWT0tzLmGUIwAAAABJRU5ErkJggg==', 'base64');

const page = (body) => `<!DOCTYPE html><html><head><meta charset="utf-8"><title>lacritico</title>
<style>body{margin:0} .seo-note-container{width:600px;height:315px;background:#fff} #ranking-container{width:500px;height:400px;background:#eee}</style>
</head><body>${body}</body></html>`;

const note = (ids, host) => page(`<div class="note-card"><div class="seo-note-container">
<p>Note <b>${ids[ids.length - 1]}</b> &amp; critique</p><img src="http://${host}/poster.png"></div></div>`);

const routes = [
  [/^\/seo\.movie\.note\/([^/]+)\/([^/]+)\/([^/]+)$/, (m, host) => note(m.slice(1), host)],
  [/^\/seo\.episode\.note\/([^/]+)\/([^/]+)\/([^/]+)\/([^/]+)\/([^/]+)$/, (m, host) => note(m.slice(1), host)],
  [/^\/seo\.user\.ranking\/([^/]+)$/, (m, host) => page(`<div id="ranking-container"><h1>Classement ${m[1]}</h1>
<div class="items-container"><img src="http://${host}/poster.png"></div></div>`)],
];

http.createServer((req, res) => {
  const path = req.url.split('?')[0].replace(/\/+/g, '/');
  if (path === '/poster.png') {
    res.writeHead(200, { 'Content-Type': 'image/png', 'Content-Length': poster.length });
    return res.end(req.method === 'HEAD' ? undefined : poster);
  }
  for (const [re, render] of routes) {
    const m = path.match(re);
    if (m) {
      res.writeHead(200, { 'Content-Type': 'text/html; charset=utf-8' });
      return res.end(render(m, req.headers.host));
    }
  }
  res.writeHead(404, { 'Content-Type': 'text/plain' });
  res.end('not found');
}).listen(Number(process.argv[2]), '127.0.0.1', () => console.log(`public client stand-in listening on 127.0.0.1:${process.argv[2]}`));
