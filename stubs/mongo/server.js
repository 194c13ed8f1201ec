// Stand-in for the MongoDB server, for tests: keeps every database and collection in memory.
// Speaks the wire protocol the C# MongoDB.Driver 2.30 uses (OP_QUERY / OP_MSG hello handshake,
// then OP_MSG; no compression). `bson` decodes/encodes, `mingo` evaluates filters, sorts,
// projections, aggregation pipelines and update operators. Usage: node server.js PORT
'use strict';
const net = require('net');
const B = require('bson');
const mingo = require('mingo');

// ---------- BSON values <-> "query form" that mingo can compare -------------------------------
// Stored documents keep their exact BSON types (decoded with promoteValues:false: Int32, Double,
// Long, Decimal128 wrappers, Binary, BSONRegExp ...). Before mingo sees them they are converted:
// numbers become JS numbers, Binary becomes a QBin (equality/order by subtype + hex), BSON regexes
// become RegExp. Results are converted back, using the original values as type hints.
class QBin {
  constructor(b) { this.s = b.sub_type; this.h = Buffer.from(b.buffer.subarray(0, b.position)).toString('hex'); }
  toString() { return this.s + ':' + this.h; }
}
const origOf = new WeakMap(); // query-form object/array -> original object/array it came from
// Per command: (field name, JS number) -> the BSON number it came from (AMBIGUOUS if seen with
// several types), so results such as {$project: {Price: '$Price'}} keep Decimal128 or Double.
let numTypes = new Map();
const AMBIGUOUS = {};
function noteNum(k, q, v) {
  const seen = numTypes.get(k + ':' + q);
  if (seen === undefined) numTypes.set(k + ':' + q, v);
  else if (seen !== AMBIGUOUS && seen._bsontype !== v._bsontype) numTypes.set(k + ':' + q, AMBIGUOUS);
  return q;
}

function toRegExp(r) {
  let src = r.pattern, flags = '';
  for (const f of r.options) {
    if ('ims'.includes(f)) flags += f;
    else if (f === 'x') src = src.replace(/\\#/g, '\u0000').replace(/#.*$/gm, '').replace(/\s+/g, '').replace(/\u0000/g, '\\#');
  }
  return new RegExp(src, flags);
}
function toQ(v, k = '') { // k: field name the value sits under
  if (v === null || typeof v !== 'object' || v instanceof Date) return v;
  if (Array.isArray(v)) { const a = v.map(x => toQ(x, k)); origOf.set(a, v); return a; }
  switch (v._bsontype) {
    case 'Int32': case 'Double': return noteNum(k, v.value, v);
    case 'Long': return noteNum(k, v.toNumber(), v);
    case 'Decimal128': return noteNum(k, Number(v.toString()), v);
    case 'Binary': return new QBin(v);
    case 'BSONRegExp': return toRegExp(v);
    case undefined: {
      if (v.constructor !== Object && v.constructor !== undefined) return v;
      const o = {};
      for (const key of Object.keys(v)) o[key] = toQ(v[key], key);
      origOf.set(o, v);
      return o;
    }
    default: return v; // ObjectId, Timestamp, MinKey, MaxKey, Code ...
  }
}
function fromQ(q, hint, k = '') {
  if (q === undefined) return undefined;
  if (typeof q === 'number' && !hint?._bsontype && numTypes.get(k + ':' + q) !== AMBIGUOUS) hint = numTypes.get(k + ':' + q);
  const t = hint?._bsontype;
  if (typeof q === 'number') {
    if (['Int32', 'Double', 'Long', 'Decimal128'].includes(t) && toQ(hint) === q) return hint;
    if (t === 'Double') return new B.Double(q);
    if (t === 'Decimal128') return B.Decimal128.fromString(String(q));
    if (!Number.isInteger(q)) return new B.Double(q);
    if (t !== 'Long' && q >= -2147483648 && q <= 2147483647) return new B.Int32(q);
    return Number.isSafeInteger(q) ? B.Long.fromNumber(q) : new B.Double(q);
  }
  if (q instanceof QBin) return t === 'Binary' && String(new QBin(hint)) === String(q) ? hint : new B.Binary(Buffer.from(q.h, 'hex'), q.s);
  if (q instanceof RegExp) return new B.BSONRegExp(q.source, q.flags.split('').filter(f => 'imsx'.includes(f)).sort().join(''));
  if (Array.isArray(q)) {
    const h = Array.isArray(hint) ? hint : origOf.get(q) || [];
    return q.map((x, i) => { const r = fromQ(x, h[i] ?? h[0], k); return r === undefined ? null : r; });
  }
  if (q === null || typeof q !== 'object' || q instanceof Date || q.constructor !== Object) return q;
  const h = hint && typeof hint === 'object' && !Array.isArray(hint) ? hint : origOf.get(q) || {};
  const o = {};
  for (const key of Object.keys(q)) { const r = fromQ(q[key], h[key], key); if (r !== undefined) o[key] = r; }
  return o;
}
// Stable key of a query-form value (for _id lookups, unique indexes, distinct).
function keyOf(v) {
  if (v === undefined || v === null) return 'null';
  if (typeof v !== 'object') return (typeof v)[0] + JSON.stringify(v);
  if (v instanceof Date) return 'd' + +v;
  if (v instanceof RegExp) return 'r' + v;
  if (Array.isArray(v)) return '[' + v.map(keyOf).join(',') + ']';
  if (v.constructor === Object) return '{' + Object.keys(v).map(k => JSON.stringify(k) + ':' + keyOf(v[k])).join(',') + '}';
  return (v._bsontype || v.constructor.name) + '(' + String(v) + ')';
}
const num = v => (v == null ? undefined : typeof v === 'object' ? (v.toNumber ? v.toNumber() : Number(v.valueOf())) : Number(v));

// ---------- storage ---------------------------------------------------------------------------
const dbs = new Map(); // db name -> Map(collection name -> {docs, ids, indexes, options})
const ID_INDEX = { v: new B.Int32(2), key: { _id: new B.Int32(1) }, name: '_id_' };
function getColl(db, name, create) {
  let d = dbs.get(db);
  if (!d) { if (!create) return null; dbs.set(db, d = new Map()); }
  let c = d.get(name);
  if (!c && create) d.set(name, c = { docs: [], ids: new Map(), indexes: [ID_INDEX], options: {} });
  return c || null;
}
class CmdError extends Error { constructor(code, codeName, msg) { super(msg); this.code = code; this.codeName = codeName; } }
const nsNotFound = () => new CmdError(26, 'NamespaceNotFound', 'ns not found');

function getPath(doc, path) { // values at a dotted path, arrays traversed
  let vals = [doc];
  for (const p of path.split('.')) {
    const next = [];
    for (const v of vals) {
      if (Array.isArray(v)) { if (/^\d+$/.test(p)) next.push(v[+p]); else for (const e of v) if (e && typeof e === 'object' && !Array.isArray(e)) next.push(e[p]); }
      else if (v && typeof v === 'object') next.push(v[p]);
    }
    vals = next;
  }
  return vals.filter(v => v !== undefined);
}
function dupError(c, ns, doc, skip) { // returns an error message if doc breaks _id or a unique index
  const id = keyOf(toQ(doc._id)), other = c.ids.get(id);
  if (other && other !== skip) return `E11000 duplicate key error collection: ${ns} index: _id_ dup key: { _id: ${B.EJSON.stringify(doc._id)} }`;
  for (const ix of c.indexes) {
    if (!ix.unique) continue;
    const fields = Object.keys(ix.key), key = d => fields.map(f => keyOf(toQ(getPath(d, f)[0] ?? null))).join('|');
    if (ix.sparse && fields.every(f => !getPath(doc, f).length)) continue;
    const k = key(doc);
    if (c.docs.some(d => d !== doc && d !== skip && key(d) === k)) return `E11000 duplicate key error collection: ${ns} index: ${ix.name} dup key: ${k}`;
  }
  return null;
}
function withIdFirst(doc) {
  const { _id, ...rest } = doc;
  return { _id: _id === undefined ? new B.ObjectId() : _id, ...rest };
}
function insertDoc(c, ns, doc) {
  doc = withIdFirst(doc);
  const err = dupError(c, ns, doc, null);
  if (err) throw new CmdError(11000, 'DuplicateKey', err);
  c.docs.push(doc); c.ids.set(keyOf(toQ(doc._id)), doc);
  return doc;
}
function replaceDoc(c, ns, old, doc) {
  const err = dupError(c, ns, doc, old);
  if (err) throw new CmdError(11000, 'DuplicateKey', err);
  c.docs[c.docs.indexOf(old)] = doc; c.ids.set(keyOf(toQ(doc._id)), doc);
}
function removeDoc(c, doc) { c.docs.splice(c.docs.indexOf(doc), 1); c.ids.delete(keyOf(toQ(doc._id))); }

// ---------- querying --------------------------------------------------------------------------
function sortSpec(s) { if (!s) return null; const o = {}; for (const k of Object.keys(s)) o[k] = num(s[k]) < 0 ? -1 : 1; return Object.keys(o).length ? o : null; }
const queryForms = new WeakMap(); // stored doc -> its query form (stored docs are replaced, never changed, by writes)
const queryForm = d => queryForms.get(d) || queryForms.set(d, toQ(d)).get(d);
function matching(c, filter, { sort, skip, limit } = {}) { // original docs in result order
  if (!c) return [];
  const qs = c.docs.map(queryForm), query = new mingo.Query(toQ(filter || {}));
  let cur = query.find(qs);
  if ((sort = sortSpec(sort))) cur = cur.sort(sort);
  if (num(skip)) cur = cur.skip(num(skip));
  if (num(limit)) cur = cur.limit(Math.abs(num(limit)));
  return cur.all().map(q => origOf.get(q));
}
function project(doc, projection) {
  if (!projection || !Object.keys(projection).length) return doc;
  const q = toQ(doc), p = new mingo.Query({}).find([q], toQ(projection)).next();
  return fromQ(p, doc);
}
function runPipeline(db, c, pipeline) {
  const resolver = name => (getColl(db, name) || { docs: [] }).docs.map(d => toQ(d));
  const input = c ? c.docs.map(d => toQ(d)) : [];
  return mingo.aggregate(input, toQ(pipeline), { collectionResolver: resolver }).map(r => fromQ(r));
}

// ---------- updates ---------------------------------------------------------------------------
const sameBson = (a, b) => B.serialize(a).equals(B.serialize(b));
const isOperatorDoc = u => Object.keys(u).some(k => k.startsWith('$'));
function setPath(obj, path, val) { // copy-on-write set of a dotted path (used to build type hints)
  const [k, ...rest] = path.split('.').map(p => (p.startsWith('$') ? '0' : p));
  const o = Array.isArray(obj) ? [...obj] : { ...(obj && typeof obj === 'object' ? obj : {}) };
  o[k] = rest.length ? setPath(o[k], rest.join('.'), val) : val;
  return o;
}
function typeHint(doc, spec) { // original doc overlaid with the values the update brings in
  let h = doc;
  for (const op of ['$set', '$setOnInsert', '$push', '$addToSet', '$inc', '$min', '$max', '$mul'])
    for (const [p, v] of Object.entries(spec[op] || {})) {
      if (op === '$push' || op === '$addToSet') h = setPath(h, p, v && v.$each ? v.$each : [v]);
      else if (op.startsWith('$set') || !getPath(doc, p).length) h = setPath(h, p, v);
    }
  return h;
}
function seedFromFilter(filter, out = {}) { // equality parts of an upsert filter
  for (const [k, v] of Object.entries(filter || {})) {
    if (k === '$and') v.forEach(f => seedFromFilter(f, out));
    else if (k.startsWith('$')) continue;
    else if (v && typeof v === 'object' && v.constructor === Object && isOperatorDoc(v)) { if ('$eq' in v) Object.assign(out, setPath(out, k, v.$eq)); }
    else if (v?._bsontype !== 'BSONRegExp') Object.assign(out, setPath(out, k, v));
  }
  return out;
}
function applyUpdate(doc, u, filter, arrayFilters, inserting) { // returns new doc or null if unchanged
  if (Array.isArray(u)) {
    const nd = withIdFirst(fromQ(mingo.aggregate([toQ(doc)], toQ(u))[0], doc));
    return !inserting && sameBson(nd, doc) ? null : nd;
  }
  if (!isOperatorDoc(u)) {
    if (u._id !== undefined && doc._id !== undefined && keyOf(toQ(u._id)) !== keyOf(toQ(doc._id)))
      throw new CmdError(66, 'ImmutableField', "Performing an update on the path '_id' would modify the immutable field '_id'");
    const nd = withIdFirst({ ...u, _id: doc._id ?? u._id });
    return sameBson(nd, doc) ? null : nd;
  }
  const { $setOnInsert, ...spec } = u;
  if (inserting && $setOnInsert) spec.$set = { ...(spec.$set || {}), ...$setOnInsert };
  const q = toQ(doc);
  if (Object.keys(spec).length) mingo.update(q, toQ(spec), arrayFilters && toQ(arrayFilters), inserting ? {} : toQ(filter || {}));
  const nd = withIdFirst(fromQ(q, typeHint(doc, u)));
  if (doc._id !== undefined && keyOf(toQ(nd._id)) !== keyOf(toQ(doc._id)))
    throw new CmdError(66, 'ImmutableField', "Performing an update on the path '_id' would modify the immutable field '_id'");
  return !inserting && sameBson(nd, doc) ? null : nd;
}
function upsert(c, ns, filter, u, arrayFilters) {
  const seed = seedFromFilter(filter);
  const doc = Array.isArray(u) || isOperatorDoc(u) ? applyUpdate(seed, u, filter, arrayFilters, true) : withIdFirst({ ...u, _id: u._id !== undefined ? u._id : seed._id });
  return insertDoc(c, ns, doc);
}

// ---------- cursors ---------------------------------------------------------------------------
const cursors = new Map();
let nextCursorId = 1000;
function takeBatch(docs, n = Infinity) { // removes and returns up to n docs (and about 16 MB at most)
  let count = 0, bytes = 0;
  while (count < docs.length && count < n && (count === 0 || bytes < 16 * 1024 * 1024)) bytes += B.calculateObjectSize(docs[count++]);
  return docs.splice(0, count);
}
function cursorReply(ns, docs, batchSize, single) {
  const first = takeBatch(docs, batchSize ?? 101);
  let id = 0;
  if (docs.length && !single) { id = nextCursorId++; cursors.set(id, { ns, docs }); }
  return { cursor: { firstBatch: first, id: B.Long.fromNumber(id), ns }, ok: 1 };
}

// ---------- commands --------------------------------------------------------------------------
let connectionCounter = 0;
function hello(conn, cmd) {
  return {
    ...(cmd.helloOk ? { helloOk: true } : {}), ismaster: true, isWritablePrimary: true,
    maxBsonObjectSize: 16 * 1024 * 1024, maxMessageSizeBytes: 48000000, maxWriteBatchSize: 100000,
    localTime: new Date(), logicalSessionTimeoutMinutes: 30, connectionId: conn.id,
    minWireVersion: 0, maxWireVersion: 21, readOnly: false, ok: 1,
  };
}
function writeResult(n, writeErrors, extra = {}) {
  const r = { n, ...extra };
  if (writeErrors.length) r.writeErrors = writeErrors;
  return { ...r, ok: 1 };
}
const commands = {
  hello, ismaster: hello,
  ping: () => ({ ok: 1 }),
  buildinfo: () => ({ version: '7.0.0', gitVersion: 'in-memory-stub', versionArray: [7, 0, 0, 0], bits: 64, maxBsonObjectSize: 16 * 1024 * 1024, ok: 1 }),
  getlasterror: () => ({ n: 0, err: null, ok: 1 }),
  endsessions: () => ({ ok: 1 }),
  killallsessions: () => ({ ok: 1 }),
  connectionstatus: () => ({ authInfo: { authenticatedUsers: [], authenticatedUserRoles: [] }, ok: 1 }),

  find(conn, cmd, db) {
    const c = getColl(db, cmd.find), ns = `${db}.${cmd.find}`;
    const docs = matching(c, cmd.filter, cmd).map(d => project(d, cmd.projection));
    return cursorReply(ns, docs, num(cmd.batchSize), cmd.singleBatch || num(cmd.limit) < 0);
  },
  getmore(conn, cmd) {
    const id = num(cmd.getMore), cur = cursors.get(id);
    if (!cur) throw new CmdError(43, 'CursorNotFound', `cursor id ${id} not found`);
    const batch = takeBatch(cur.docs, num(cmd.batchSize) || undefined);
    if (!cur.docs.length) cursors.delete(id);
    return { cursor: { nextBatch: batch, id: B.Long.fromNumber(cur.docs.length ? id : 0), ns: cur.ns }, ok: 1 };
  },
  killcursors(conn, cmd) {
    const ids = (cmd.cursors || []).map(num), killed = ids.filter(id => cursors.delete(id));
    return { cursorsKilled: killed.map(i => B.Long.fromNumber(i)), cursorsNotFound: ids.filter(i => !killed.includes(i)).map(i => B.Long.fromNumber(i)), cursorsAlive: [], cursorsUnknown: [], ok: 1 };
  },
  aggregate(conn, cmd, db) {
    const name = typeof cmd.aggregate === 'string' ? cmd.aggregate : null;
    const docs = runPipeline(db, name && getColl(db, name), cmd.pipeline || []);
    return cursorReply(`${db}.${name || '$cmd.aggregate'}`, docs, num(cmd.cursor?.batchSize));
  },
  count(conn, cmd, db) {
    return { n: matching(getColl(db, cmd.count), cmd.query, { skip: cmd.skip, limit: cmd.limit }).length, ok: 1 };
  },
  distinct(conn, cmd, db) {
    const seen = new Map();
    for (const d of matching(getColl(db, cmd.distinct), cmd.query))
      for (const v of getPath(d, cmd.key).flatMap(v => (Array.isArray(v) ? v : [v]))) { const k = keyOf(toQ(v)); if (!seen.has(k)) seen.set(k, v); }
    return { values: [...seen.values()], ok: 1 };
  },
  insert(conn, cmd, db) {
    const c = getColl(db, cmd.insert, true), ns = `${db}.${cmd.insert}`, errs = [];
    let n = 0;
    for (const [i, d] of (cmd.documents || []).entries()) {
      try { insertDoc(c, ns, d); n++; } catch (e) { errs.push(writeError(i, e)); if (cmd.ordered !== false) break; }
    }
    return writeResult(n, errs);
  },
  update(conn, cmd, db) {
    const ns = `${db}.${cmd.update}`, errs = [], upserted = [];
    let c = getColl(db, cmd.update);
    let n = 0, nModified = 0;
    for (const [i, s] of (cmd.updates || []).entries()) {
      try {
        const docs = matching(c, s.q, { limit: s.multi ? 0 : 1, sort: s.sort });
        if (!docs.length && s.upsert) { c = getColl(db, cmd.update, true); upserted.push({ index: i, _id: upsert(c, ns, s.q, s.u, s.arrayFilters)._id }); n++; continue; }
        for (const d of docs) {
          n++;
          const nd = applyUpdate(d, s.u, s.q, s.arrayFilters, false);
          if (nd) { replaceDoc(c, ns, d, nd); nModified++; }
        }
      } catch (e) { errs.push(writeError(i, e)); if (cmd.ordered !== false) break; }
    }
    return writeResult(n, errs, { nModified, ...(upserted.length ? { upserted } : {}) });
  },
  delete(conn, cmd, db) {
    const c = getColl(db, cmd.delete);
    let n = 0;
    for (const s of cmd.deletes || []) for (const d of matching(c, s.q, { limit: num(s.limit) })) { removeDoc(c, d); n++; }
    return writeResult(n, []);
  },
  findandmodify(conn, cmd, db) {
    const name = cmd.findAndModify ?? cmd.findandmodify, c = getColl(db, name), ns = `${db}.${name}`;
    const [doc] = matching(c, cmd.query, { sort: cmd.sort, limit: 1 });
    const out = v => (v ? project(v, cmd.fields) : null);
    if (cmd.remove) {
      if (doc) removeDoc(c, doc);
      return { lastErrorObject: { n: doc ? 1 : 0 }, value: out(doc), ok: 1 };
    }
    if (!cmd.update) throw new CmdError(9, 'FailedToParse', 'Either an update or remove=true must be specified');
    if (!doc) {
      if (!cmd.upsert) return { lastErrorObject: { n: 0, updatedExisting: false }, value: null, ok: 1 };
      const nd = upsert(getColl(db, name, true), ns, cmd.query, cmd.update, cmd.arrayFilters);
      return { lastErrorObject: { n: 1, updatedExisting: false, upserted: nd._id }, value: cmd.new ? out(nd) : null, ok: 1 };
    }
    const nd = applyUpdate(doc, cmd.update, cmd.query, cmd.arrayFilters, false);
    if (nd) replaceDoc(c, ns, doc, nd);
    return { lastErrorObject: { n: 1, updatedExisting: true }, value: out(cmd.new ? nd || doc : doc), ok: 1 };
  },
  create(conn, cmd, db) {
    if (getColl(db, cmd.create)) throw new CmdError(48, 'NamespaceExists', `Collection ${db}.${cmd.create} already exists.`);
    const { create, $db, lsid, $clusterTime, writeConcern, $readPreference, ...options } = cmd;
    getColl(db, cmd.create, true).options = options;
    return { ok: 1 };
  },
  drop(conn, cmd, db) {
    if (!getColl(db, cmd.drop)) throw nsNotFound();
    dbs.get(db).delete(cmd.drop);
    return { nIndexesWas: 1, ns: `${db}.${cmd.drop}`, ok: 1 };
  },
  dropdatabase(conn, cmd, db) { dbs.delete(db); return { dropped: db, ok: 1 }; },
  listcollections(conn, cmd, db) {
    const infos = [...(dbs.get(db) || new Map()).entries()].map(([name, c]) => ({ name, type: 'collection', options: c.options, info: { readOnly: false } }));
    const list = new mingo.Query(toQ(cmd.filter || {})).find(infos.map(d => toQ(d))).all().map(q => origOf.get(q));
    return cursorReply(`${db}.$cmd.listCollections`, list, num(cmd.cursor?.batchSize));
  },
  listdatabases(conn, cmd) {
    const all = [...dbs].filter(([, d]) => d.size).map(([name]) => ({ name, sizeOnDisk: 8192, empty: false }));
    const list = new mingo.Query(toQ(cmd.filter || {})).find(all).all();
    return { databases: cmd.nameOnly ? list.map(d => ({ name: d.name })) : list, totalSize: 8192 * list.length, ok: 1 };
  },
  createindexes(conn, cmd, db) {
    const existed = !!getColl(db, cmd.createIndexes), c = getColl(db, cmd.createIndexes, true), before = c.indexes.length;
    for (const ix of cmd.indexes || []) {
      const name = ix.name || Object.entries(ix.key).map(([k, v]) => `${k}_${toQ(v)}`).join('_');
      if (!c.indexes.some(i => i.name === name)) {
        const nx = { v: new B.Int32(2), ...ix, name };
        if (nx.unique) for (const d of c.docs) { const err = dupError(c, `${db}.${cmd.createIndexes}`, d, null); if (err) throw new CmdError(11000, 'DuplicateKey', err); }
        c.indexes = [...c.indexes, nx];
        if (nx.unique) for (const d of c.docs) { const err = dupError(c, `${db}.${cmd.createIndexes}`, d, null); if (err) { c.indexes.pop(); throw new CmdError(11000, 'DuplicateKey', err); } }
      }
    }
    return { createdCollectionAutomatically: !existed, numIndexesBefore: before, numIndexesAfter: c.indexes.length, ok: 1 };
  },
  listindexes(conn, cmd, db) {
    const c = getColl(db, cmd.listIndexes);
    if (!c) throw nsNotFound();
    return cursorReply(`${db}.$cmd.listIndexes.${cmd.listIndexes}`, [...c.indexes], num(cmd.cursor?.batchSize));
  },
  dropindexes(conn, cmd, db) {
    const name = cmd.dropIndexes ?? cmd.deleteIndexes, c = getColl(db, name);
    if (!c) throw nsNotFound();
    const before = c.indexes.length, which = cmd.index;
    const drop = ix => ix.name !== '_id_' && (which === '*' || (Array.isArray(which) ? which.includes(ix.name) : typeof which === 'string' ? ix.name === which : keyOf(toQ(ix.key)) === keyOf(toQ(which))));
    if (which !== '*' && !c.indexes.some(drop)) throw new CmdError(27, 'IndexNotFound', `index not found with name [${which}]`);
    c.indexes = c.indexes.filter(ix => !drop(ix));
    return { nIndexesWas: before, ok: 1 };
  },
};
commands.deleteindexes = commands.dropindexes;
function writeError(index, e) {
  return { index, code: e.code || 8, ...(e.codeName ? { codeName: e.codeName } : {}), errmsg: e.message };
}
function runCommand(conn, cmd) {
  const name = Object.keys(cmd)[0], db = cmd.$db || 'admin';
  const fn = commands[name?.toLowerCase()];
  numTypes = new Map();
  try {
    if (!fn) throw new CmdError(59, 'CommandNotFound', `no such command: '${name}'`);
    return fn(conn, cmd, db);
  } catch (e) {
    if (!(e instanceof CmdError) && DEBUG) console.error(e);
    return { ok: 0, errmsg: e.message, code: e.code || 2, codeName: e.codeName || 'BadValue' };
  }
}

// ---------- wire protocol ---------------------------------------------------------------------
const DEBUG = !!process.env.MONGO_STUB_DEBUG;
const OP_REPLY = 1, OP_QUERY = 2004, OP_MSG = 2013;
const decode = buf => B.deserialize(buf, { promoteValues: false, bsonRegExp: true });
const encode = doc => B.serialize(doc, { ignoreUndefined: true });
const cstring = (buf, pos) => { const end = buf.indexOf(0, pos); return [buf.toString('utf8', pos, end), end + 1]; };
let replyId = 1;
function header(len, responseTo, opCode) {
  const h = Buffer.alloc(16);
  h.writeInt32LE(len, 0); h.writeInt32LE(replyId++, 4); h.writeInt32LE(responseTo, 8); h.writeInt32LE(opCode, 12);
  return h;
}
function handleMessage(conn, msg) {
  const requestId = msg.readInt32LE(4), opCode = msg.readInt32LE(12);
  if (opCode === OP_QUERY) {
    let [collName, pos] = cstring(msg, 20);
    pos += 8;
    let cmd = decode(msg.subarray(pos, pos + msg.readInt32LE(pos)));
    if (cmd.$query) cmd = cmd.$query;
    cmd.$db = collName.split('.')[0];
    const body = encode(runCommand(conn, cmd)), pre = Buffer.alloc(20);
    pre.writeInt32LE(0, 0); pre.writeBigInt64LE(0n, 4); pre.writeInt32LE(0, 12); pre.writeInt32LE(1, 16);
    conn.socket.write(Buffer.concat([header(16 + 20 + body.length, requestId, OP_REPLY), pre, body]));
  } else if (opCode === OP_MSG) {
    const flags = msg.readUInt32LE(16), end = msg.length - (flags & 1 ? 4 : 0);
    let pos = 20, cmd = null;
    const seqs = {};
    while (pos < end) {
      const kind = msg[pos++];
      if (kind === 0) { const len = msg.readInt32LE(pos); cmd = decode(msg.subarray(pos, pos + len)); pos += len; }
      else if (kind === 1) {
        const size = msg.readInt32LE(pos), stop = pos + size;
        let [id, p] = cstring(msg, pos + 4);
        const docs = [];
        while (p < stop) { const len = msg.readInt32LE(p); docs.push(decode(msg.subarray(p, p + len))); p += len; }
        seqs[id] = docs; pos = stop;
      } else throw new Error('unknown OP_MSG section kind ' + kind);
    }
    Object.assign(cmd, seqs);
    const reply = runCommand(conn, cmd);
    if (DEBUG) console.error('>>', B.EJSON.stringify(cmd), '\n<<', B.EJSON.stringify(reply));
    if (flags & 2) return; // moreToCome: the client wants no answer
    const body = encode(reply), pre = Buffer.alloc(5);
    conn.socket.write(Buffer.concat([header(16 + 5 + body.length, requestId, OP_MSG), pre, body]));
  } else {
    console.error('unsupported opCode ' + opCode);
    conn.socket.destroy();
  }
}
const port = Number(process.argv[2] || 27017);
const server = net.createServer(socket => {
  const conn = { id: ++connectionCounter, socket };
  let buf = Buffer.alloc(0);
  socket.on('data', chunk => {
    buf = buf.length ? Buffer.concat([buf, chunk]) : chunk;
    while (buf.length >= 4 && buf.length >= buf.readInt32LE(0)) {
      const len = buf.readInt32LE(0), msg = buf.subarray(0, len);
      buf = buf.subarray(len);
      try { handleMessage(conn, msg); } catch (e) { console.error('bad message:', e.message); socket.destroy(); return; }
    }
  });
  socket.on('error', () => {});
});
server.listen(port, '127.0.0.1', () => console.log(`listening 127.0.0.1:${port}`));
