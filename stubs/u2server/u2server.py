#!/usr/bin/env python3
"""Stand-in for the database server that part 014's client (IBM.Data.U2.Ucinet over
IBM.Data.U2.Unirpc) talks to; no such server can be had here.

It listens on 127.0.0.1, speaks the packet framing of 014_IBMDataU2/src/Unirpc/UniRPCPMessage.cs
(24-byte header, 8 bytes of length/type per argument, big-endian data padded to 4 bytes) and
answers the calls the client makes: the service open, login, connection options, server info,
error message, statement open/associate/describe/define/bind/execute/fetch/cancel/close,
transaction begin/commit/rollback and disconnect. Function codes are the ones the client sends
(UciConstant.UVSRV_* and UciRpcEnums.cs). Statements run for real in SQLite (libsqlite3 through
ctypes), one database file per account under --data; a column is described with its table, and as
updatable when it has one. The catalog calls the client makes are answered from SQLite's catalog
and the accounts under --data: *HS.OLEDBINFO('ACCTS'|'TABS'|'COLS'|'KEYS', ...) (UniVerse), the
SQLTables/SQLColumns/SQLSpecialColumns tables with DECODE (UniData, made afresh in the session's
temp schema when a statement names them; SQLTables lists them too), *XTOOLSUB's list of accounts
(third argument, name<VM>file records split by FM), LIST UV_USERS ... TOXML (the one user, who may
use all of the account's tables) and &MAP&, the catalogue of programs (empty: it catalogues none).
The account's own schema qualifier reads as SQLite's main.

    python3 u2server.py --data DIR --user U --password P [--port N]

Prints "PORT <n>" once it listens; stops when its standard input closes.
"""
import argparse, ctypes, ctypes.util, html, os, re, socketserver, struct, sys, threading

# argument types (UniRPCPacket.m_UNIRPC_*) and function codes
T_INT, T_DOUBLE, T_BYTE, T_STRING, T_INTS, T_DOUBLES = 0, 1, 2, 3, 4, 5
ASSOCIATE, BIND, CANCEL, CLOSE, COMMIT, DEFINE, ERRMSG, EXEC, FETCH = 0, 1, 2, 3, 4, 6, 8, 9, 10
LOGOFF, OPEN, ROLLBACK, TXBEGIN, DESCRIBE, OUTPARAMS, CONNECTOPTS, GETINFO = 11, 13, 14, 15, 16, 17, 18, 19
SERVICES = {b"uvserver": "UV", b"udserver": "UD"}      # UciResource UNIVERSE_SERVER / UNIDATA_SERVER
RELEASES = {"UV": b"11.1.0", "UD": b"8.1.0"}            # "id:release" of the open reply; pooling needs a recent one
MARKS = {1013: 0x80, 1014: 0xFB, 1015: 0xFC, 1016: 0xFD, 1017: 0xFE, 1018: 0xFF}  # getinfo codes
SQL_NULL = b"\x80"
ERR_LOGIN, ERR_SQL, ERR_NO_TABLE, ERR_CONSTRAINT, ERR_TYPE = 930133, 950072, 950311, 950136, 950043
# declared SQL type -> (U2SqlType code, default precision)
TYPES = {"CHAR": (1, 254), "CHARACTER": (1, 254), "NUMERIC": (2, 15), "DECIMAL": (3, 15),
         "INT": (4, 10), "INTEGER": (4, 10), "SMALLINT": (5, 5), "FLOAT": (6, 15), "REAL": (7, 7),
         "DOUBLE": (8, 15), "DOUBLE PRECISION": (8, 15), "DATE": (9, 10), "TIME": (10, 8),
         "TIMESTAMP": (11, 23), "DATETIME": (11, 23), "VARCHAR": (12, 254), "TEXT": (12, 254),
         "BLOB": (-3, 8000), "VARBINARY": (-3, 8000)}

# catalog result columns whose type the server gives (their values are expressions, with no declared type)
CATALOG_TYPES = {b"DATA_TYPE": "INTEGER", b"COLUMN_SIZE": "INTEGER", b"BUFFER_LENGTH": "INTEGER",
                 b"DECIMAL_DIGITS": "SMALLINT", b"NUM_PREC_RADIX": "SMALLINT", b"NULLABLE": "SMALLINT",
                 b"SQL_DATA_TYPE": "INTEGER", b"SQL_DATETIME_SUB": "SMALLINT", b"CHAR_OCTET_LENGTH": "INTEGER",
                 b"ORDINAL_POSITION": "INTEGER", b"KEY_SEQ": "SMALLINT"}
OLEDBINFO = re.compile(rb"^\s*call\s+\*HS\.OLEDBINFO\s*\((.*)\)\s*;?\s*$", re.I | re.S)
XTOOLSUB = re.compile(rb"^\s*call\s+\*?XTOOLSUB\s*\(", re.I)
UD_CATALOG = re.compile(rb"\bSQL(Tables|Columns|SpecialColumns)\b", re.I)
LIST_USERS = re.compile(rb"^\s*call\s+LIST\s+UV_USERS\s+WHEN\s+SCHEMAS\s*=\s*('(?:[^']|'')*')\s+AND\s+TABLES\s*=\s*"
                        rb"('(?:[^']|'')*')\s+TOXML\s*;?\s*$", re.I)
MAP = b"&MAP&"                                       # UniVerse's catalogue of programs
# LIST UV_USERS ... TOXML: its schema first (a user, the schemas and tables it may use), so that an answer with no
# table still reads as these two tables
USERS_XSD = ('<xs:schema id="USERS" xmlns:xs="http://www.w3.org/2001/XMLSchema" xmlns:msdata="urn:schemas-microsoft-com:'
             'xml-msdata"><xs:element name="USERS" msdata:IsDataSet="true"><xs:complexType><xs:choice maxOccurs="unbounded">'
             '<xs:element name="UV_USERS"><xs:complexType><xs:sequence><xs:element name="SCHEMAS_MV" minOccurs="0" '
             'maxOccurs="unbounded"><xs:complexType><xs:attribute name="SCHEMAS" type="xs:string"/><xs:attribute '
             'name="TABLES" type="xs:string"/></xs:complexType></xs:element></xs:sequence><xs:attribute name="AUTHOR" '
             'type="xs:string"/><xs:attribute name="RESOURCEAUTH" type="xs:string"/></xs:complexType></xs:element>'
             '</xs:choice></xs:complexType></xs:element></xs:schema>')
DECODE = re.compile(rb"\bDECODE\s*\(([^()]*)\)", re.I)
ARG = re.compile(rb"'(?:[^']|'')*'|\?|[^,\s]+")
# the account's tables and views (m), and their columns (p), in SQLite's catalog
OBJECTS = "sqlite_master m WHERE m.type IN ('table', 'view') AND m.name NOT LIKE 'sqlite!_%' ESCAPE '!'"
COLUMNS = OBJECTS.replace("WHERE", "JOIN pragma_table_info(m.name) p WHERE")


def sql_text(s):
    return "'" + s.replace("'", "''") + "'"


def sql_type(col):
    """SQL over a declared type (pragma_table_info's type): its base name, code, size and scale."""
    base = "upper(trim(CASE WHEN instr(%s, '(') THEN substr(%s, 1, instr(%s, '(') - 1) ELSE %s END))" % ((col,) * 4)
    code = "CASE %s %s ELSE %d END" % (base, " ".join("WHEN '%s' THEN %d" % (k, v[0]) for k, v in TYPES.items()),
                                       TYPES["VARCHAR"][0])
    size = "CASE WHEN instr(%s, '(') THEN CAST(substr(%s, instr(%s, '(') + 1) AS INTEGER) ELSE CASE %s %s ELSE %d END END" % (
        col, col, col, base, " ".join("WHEN '%s' THEN %d" % (k, v[1]) for k, v in TYPES.items()), TYPES["VARCHAR"][1])
    scale = "CASE WHEN instr(%s, ',') THEN CAST(substr(%s, instr(%s, ',') + 1) AS INTEGER) ELSE 0 END" % (col, col, col)
    return "CASE WHEN %s = '' THEN 'VARCHAR' ELSE %s END" % (base, base), code, size, scale


lib = ctypes.CDLL(ctypes.util.find_library("sqlite3") or "libsqlite3.so.0")
P, I, S = ctypes.c_void_p, ctypes.c_int, ctypes.c_char_p
for name, res, argt in [
        ("sqlite3_open_v2", I, [S, ctypes.POINTER(P), I, S]), ("sqlite3_close", I, [P]),
        ("sqlite3_busy_timeout", I, [P, I]), ("sqlite3_errmsg", S, [P]), ("sqlite3_changes", I, [P]),
        ("sqlite3_exec", I, [P, S, P, P, P]), ("sqlite3_get_autocommit", I, [P]),
        ("sqlite3_prepare_v2", I, [P, S, I, ctypes.POINTER(P), P]), ("sqlite3_finalize", I, [P]),
        ("sqlite3_bind_parameter_count", I, [P]), ("sqlite3_bind_text", I, [P, I, S, I, P]),
        ("sqlite3_bind_null", I, [P, I]), ("sqlite3_clear_bindings", I, [P]),
        ("sqlite3_step", I, [P]), ("sqlite3_reset", I, [P]), ("sqlite3_column_count", I, [P]),
        ("sqlite3_column_name", S, [P, I]), ("sqlite3_column_decltype", S, [P, I]),
        ("sqlite3_column_type", I, [P, I]), ("sqlite3_column_bytes", I, [P, I]),
        ("sqlite3_column_blob", P, [P, I]), ("sqlite3_column_table_name", S, [P, I])]:
    fn = getattr(lib, name); fn.restype, fn.argtypes = res, argt
TRANSIENT = P(-1)
ROW, DONE = 100, 101


def pad(n):
    return (n + 3) & ~3


def read_packet(rfile):
    head = rfile.read(24)
    if len(head) < 24:
        return None
    length, argc = struct.unpack(">I", head[4:8])[0], struct.unpack(">H", head[20:22])[0]
    body = rfile.read(length)
    info, data, pos, args = body[:argc * 8], body[argc * 8:], 0, []
    for i in range(argc):
        n, t = struct.unpack(">II", info[i * 8:i * 8 + 8])
        if t == T_INT:
            args.append(struct.unpack(">i", data[pos:pos + 4])[0]); pos += 4
        elif t == T_DOUBLE:
            args.append(struct.unpack(">d", data[pos:pos + 8])[0]); pos += 8
        elif t == T_STRING:                      # n bytes + NUL, padded
            args.append(bytes(data[pos:pos + n])); pos += pad(n + 1)
        elif t == T_INTS:
            args.append(list(struct.unpack(">%di" % n, data[pos:pos + 4 * n]))); pos += 4 * n
        elif t == T_DOUBLES:
            args.append(list(struct.unpack(">%dd" % n, data[pos:pos + 8 * n]))); pos += 8 * n
        else:                                    # raw bytes, padded
            args.append(bytes(data[pos:pos + n])); pos += pad(n)
    return args, [struct.unpack(">I", info[i * 8 + 4:i * 8 + 8])[0] for i in range(argc)]


def packet(*args):
    info, data = b"", b""
    for a in args:
        if isinstance(a, int):
            info += struct.pack(">II", 1, T_INT); data += struct.pack(">i", a)
        else:
            info += struct.pack(">II", len(a), T_BYTE); data += a + b"\0" * (pad(len(a)) - len(a))
    body = info + data
    return struct.pack(">BBHIIBBBBIHH", 0x6C, 1, 0, len(body), 0, 2, 0, 0, 0, 0, len(args), 0) + body


class Cursor:
    def __init__(self):
        self.stmt, self.sql, self.params, self.done, self.types, self.outs = None, b"", {}, True, {}, None


class Session(socketserver.StreamRequestHandler):
    count = 0

    def setup(self):
        super().setup()
        Session.count += 1
        self.lognum, self.db, self.kind, self.cursors, self.next_cursor = Session.count, None, None, {}, 1
        self.errors, self.autocommit, self.tx_level, self.iso = {}, True, 0, 1

    def finish(self):
        for c in self.cursors.values():
            if c.stmt:
                lib.sqlite3_finalize(c.stmt)
        if self.db:
            lib.sqlite3_close(self.db)
        super().finish()

    def handle(self):
        while True:
            got = read_packet(self.rfile)
            if got is None:
                return
            args, types = got
            if self.kind is None:                # the service open comes first
                self.kind = SERVICES.get(args[0] if args else b"")
                ok = self.kind is not None
                self.wfile.write(packet(b"loopback:" + RELEASES.get(self.kind, b""), 0 if ok else 81002)); self.wfile.flush()
                if not ok:
                    return
                continue
            if types and types[0] == T_STRING:   # login: user name first
                reply = self.login(args)
            else:
                func = args[-2]
                reply = self.call(func, args)
                if func == LOGOFF:
                    self.wfile.write(packet(*reply)); self.wfile.flush()
                    return
            self.wfile.write(packet(*reply)); self.wfile.flush()

    # ---- connection ----
    def login(self, a):
        user, pwd, account = a[0].decode(), a[1], a[2].decode()
        if user != CONFIG.user or pwd != bytes(b ^ 0xFF for b in CONFIG.password.encode()):
            return self.fail(0, ERR_LOGIN, "Login failed for user " + user)
        if not re.match(r"^[A-Za-z0-9_.-]+$", account):
            return self.fail(0, ERR_LOGIN, "Unknown account " + account)
        db = P()
        if lib.sqlite3_open_v2(os.path.join(CONFIG.data, account + ".db").encode(), ctypes.byref(db), 6, None):
            return self.fail(0, ERR_LOGIN, "Cannot open account " + account)
        self.db, self.account = db, account
        lib.sqlite3_busy_timeout(db, 5000)
        # LogNum, NF1, server version, middleware version, name, euro sign (0x80 in code page 1252), NLS, LC mode, handle
        return (0, 0, self.lognum, 1, 0x1130, 4, 0, 0x80, 1, 1, 0)

    def fail(self, status, code, message):
        self.errors[code] = message
        return (status, code)

    def sql_fail(self, code=None):
        msg = lib.sqlite3_errmsg(self.db).decode(errors="replace")
        if code is None:
            code = ERR_NO_TABLE if "no such table" in msg else ERR_CONSTRAINT if "constraint" in msg.lower() \
                else ERR_TYPE if "mismatch" in msg else ERR_SQL
        return self.fail(0, code, msg)

    def exec(self, sql):
        return lib.sqlite3_exec(self.db, sql.encode(), None, None, None)

    def call(self, func, a):
        if func == ERRMSG:
            code = a[1]
            msg = self.errors.get(code, "Error " + str(code)).encode()
            return (0, code, len(msg), msg)
        if func == CONNECTOPTS:
            if a[0] == 102:                      # SQL_AUTOCOMMIT
                self.autocommit = bool(a[1])
            return (0, 0)
        if func == GETINFO:
            mark = MARKS.get(a[0])
            return (0, 0, bytes([mark]) if mark is not None else b"", 1 if mark is not None else 0)
        if func == LOGOFF:
            return (0, 0)
        if self.db is None:
            return self.fail(0, ERR_LOGIN, "Not logged in")
        if func == TXBEGIN:
            if self.exec("BEGIN" if self.tx_level == 0 else "SAVEPOINT L%d" % self.tx_level):
                return self.sql_fail() + (a[1],)
            self.tx_level += 1
            self.iso = a[1]
            return (0, 0, self.iso)
        if func in (COMMIT, ROLLBACK):
            return self.end_tx(func == COMMIT)
        if func == OPEN:
            n, self.next_cursor = self.next_cursor, self.next_cursor + 1
            self.cursors[n] = Cursor()
            return (0, 0, n)
        c = self.cursors.get(a[0])
        if c is None:
            return self.fail(0, ERR_SQL, "Unknown cursor %d" % a[0])
        handler = getattr(self, "cursor_%d" % func, None)
        return handler(c, a) if handler else self.fail(0, ERR_SQL, "Unknown function %d" % func)

    def end_tx(self, commit):
        if self.tx_level == 0:
            return self.fail(0, 40065, "No transaction is active") + (self.iso,)
        self.tx_level -= 1
        lvl = self.tx_level
        if lvl == 0:
            rc = self.exec("COMMIT" if commit else "ROLLBACK")
        else:                                    # nested level: a savepoint
            rc = self.exec("RELEASE L%d" % lvl if commit else "ROLLBACK TO L%d; RELEASE L%d" % (lvl, lvl))
        return (self.sql_fail() if rc else (0, 0)) + (self.iso,)

    # ---- catalog ----
    def accounts(self):
        """The accounts under --data (a database file each), this session's first."""
        names = sorted(f[:-3] for f in os.listdir(CONFIG.data) if f.endswith(".db") and f[:-3] != self.account)
        return [self.account] + names

    def catalog(self, sql):
        """The SQLite query that answers a catalog call (*HS.OLEDBINFO), from SQLite's own catalog of
        the account's file; the call's arguments stay where they were, ? as numbered parameters."""
        m = LIST_USERS.match(sql)
        if m:                                    # the users and the tables they may use, as XML: the one user, all
            s, t = (g.decode() for g in m.groups())   # of the account's tables ('' restricts nothing)
            esc = "replace(replace(replace(m.name, '&', '&amp;'), '<', '&lt;'), '\"', '&quot;')"
            return ("SELECT '<USERS>%s' || coalesce('<UV_USERS AUTHOR=\"%s\" RESOURCEAUTH=\"YES\">' || group_concat("
                    "'<SCHEMAS_MV SCHEMAS=\"%s\" TABLES=\"' || %s || '\"/>', '') || '</UV_USERS>', '') || '</USERS>' AS UV_USERS "
                    "FROM %s AND (%s = '' OR %s = %s) AND (%s = '' OR m.name = %s)"
                    % (USERS_XSD, html.escape(CONFIG.user).replace("'", "''"), self.account, esc, OBJECTS, s, s,
                       sql_text(self.account), t, t))
        m = OLEDBINFO.match(sql)
        if not m:
            return None
        args, n = [], 0
        for t in ARG.findall(m.group(1)):
            if t == b"?":
                n += 1; t = b"?%d" % n
            args.append(t.decode())
        what = args[0].strip("'").upper()
        acct = sql_text(self.account)

        def like(col, arg):                      # an empty or missing restriction matches all
            return "(%s IS NULL OR %s = '' OR %s LIKE %s)" % (arg, arg, col, arg)
        objs, cols = OBJECTS, COLUMNS
        if what == "ACCTS":
            return " UNION ALL ".join("SELECT %s AS TABLE_SCHEM" % sql_text(a) for a in self.accounts())
        if what == "TABS":
            return ("SELECT '' AS TABLE_CAT, %s AS TABLE_SCHEM, m.name AS TABLE_NAME, upper(m.type) AS TABLE_TYPE, "
                    "'' AS REMARKS FROM %s AND %s AND %s AND (%s IS NULL OR %s = '' OR instr(upper(%s), upper(m.type)))"
                    " ORDER BY 4, 3" % (acct, objs, like(acct, args[1]), like("m.name", args[2]), args[4], args[4], args[4]))
        if what == "COLS":
            name, code, size, scale = sql_type("p.type")
            return ("SELECT '' AS TABLE_CAT, %s AS TABLE_SCHEM, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, "
                    "%s AS DATA_TYPE, %s AS TYPE_NAME, %s AS COLUMN_SIZE, %s AS BUFFER_LENGTH, %s AS DECIMAL_DIGITS, "
                    "10 AS NUM_PREC_RADIX, 1 - p.\"notnull\" AS NULLABLE, '' AS REMARKS, p.dflt_value AS COLUMN_DEF, "
                    "%s AS SQL_DATA_TYPE, NULL AS SQL_DATETIME_SUB, %s AS CHAR_OCTET_LENGTH, p.cid + 1 AS ORDINAL_POSITION, "
                    "CASE p.\"notnull\" WHEN 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE FROM %s AND %s AND %s AND %s "
                    "ORDER BY 3, 17" % (acct, code, name, size, size, scale, code, size, cols, like(acct, args[1]),
                                        like("m.name", args[2]), like("p.name", args[3])))
        if what == "KEYS":
            return ("SELECT '' AS TABLE_CAT, %s AS TABLE_SCHEM, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, "
                    "p.pk AS KEY_SEQ, NULL AS PK_NAME FROM %s AND p.pk > 0 AND %s AND %s ORDER BY 3, 5"
                    % (acct, cols, like(acct, args[1]), like("m.name", args[2])))
        return ""

    @staticmethod
    def decode_case(args):
        """DECODE(x, a, r, b, s, default) as SQLite's CASE x WHEN a THEN r WHEN b THEN s ELSE default END."""
        x = [t.strip() for t in re.findall(rb"\s*((?:'(?:[^']|'')*'|[^,'])+)", args)]
        whens = b" ".join(b"WHEN %s THEN %s" % (x[i], x[i + 1]) for i in range(1, len(x) - 1, 2))
        return b"CASE %s %s%s END" % (x[0], whens, b" ELSE " + x[-1] if len(x) % 2 == 0 else b"")

    def ud_catalog(self, which):
        """UniData's catalog tables, made afresh in the session's temp schema from SQLite's catalog."""
        acct, objs, cols = sql_text(self.account), OBJECTS, COLUMNS
        name, code, size, scale = sql_type("p.type")
        col = ("%s AS TABLE_OWNER, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, CAST(%s AS INTEGER) AS DATA_TYPE, "
               "%s AS TYPE_NAME, CAST(%s AS INTEGER) AS LENGTH, CAST(%s AS INTEGER) AS SCALE, CAST(10 AS INTEGER) AS RADIX, "
               "CAST(1 - p.\"notnull\" AS INTEGER) AS NULLABLE, '' AS REMARKS, p.dflt_value AS COLUMN_DEFAULT, "
               "CAST(%s AS INTEGER) AS CHAR_OCTET_LENGTH, CAST(p.cid + 1 AS INTEGER) AS COLUMN_POSITION"
               % (acct, code, name, size, scale, size))
        # the account's tables and views, and its catalog tables (so an account with no table has an owner)
        body = {"TABLES": "SELECT %s AS TABLE_OWNER, m.name AS TABLE_NAME, upper(m.type) AS TABLE_TYPE, '' AS REMARKS "
                          "FROM %s UNION ALL SELECT %s, 'SQL' || column1, 'SYSTEM TABLE', '' FROM (VALUES ('Tables'), "
                          "('Columns'), ('SpecialColumns'))" % (acct, objs, acct),
                "COLUMNS": "SELECT %s FROM %s" % (col, cols),
                # the key columns: the column's description, then its place in the key and the key's name
                "SPECIALCOLUMNS": "SELECT CAST(2 AS INTEGER) AS SCOPE, '' AS TABLE_QUALIFIER, %s, "
                                  "CASE p.\"notnull\" WHEN 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, "
                                  "CAST(1 AS INTEGER) AS PSEUDO_COLUMN, CAST(%s AS INTEGER) AS PRECISION, "
                                  "CAST(p.pk AS INTEGER) AS KEY_SEQ, "
                                  "NULL AS PK_NAME FROM %s AND p.pk > 0" % (col, size, cols)}[which.upper()]
        self.exec("DROP TABLE IF EXISTS temp.SQL%s; CREATE TEMP TABLE SQL%s AS %s" % (which, which, body))

    # ---- statements ----
    def cursor_0(self, c, a):                    # associate: prepare the text
        if c.stmt:
            lib.sqlite3_finalize(c.stmt); c.stmt = None
        c.sql, c.params, c.done, c.types, c.outs = a[1], {}, True, {}, None
        word = (a[1].split() or [b""])[0].upper()
        kind = 1 if word in (b"SELECT", b"WITH", b"VALUES") else 2 if word in (
            b"INSERT", b"UPDATE", b"DELETE", b"REPLACE") else 3 if word == b"CALL" else 0
        if XTOOLSUB.match(a[1]):                 # the database list: four in/out arguments, the third the list
            c.outs = [b"", b"", b"\xfe".join(b"%s\xfd%s" % (n.encode(), os.path.join(CONFIG.data, n + ".db").encode())
                                              for n in self.accounts()), b""]
            return (0, 0, 4, kind)
        sql = self.catalog(a[1])
        if sql is None and MAP in a[1]:          # it catalogues no programs
            self.exec('CREATE TEMP TABLE IF NOT EXISTS "&MAP&" (NAME VARCHAR(254), WHO VARCHAR(254), VAR VARCHAR(254), '
                      'ARGS INTEGER, CONSTANTS VARCHAR(254))')
            a[1] = a[1].replace(MAP, b'temp."&MAP&"')
        if sql is None and self.kind == "UD":    # UniData's catalog tables and DECODE
            for which in {m.decode() for m in UD_CATALOG.findall(a[1])}:
                self.ud_catalog(which)
            a[1] = DECODE.sub(lambda m: self.decode_case(m.group(1)), a[1])
        if sql is None:                          # the account's own schema is SQLite's main
            sql = re.sub(rb'(?<![\w."])"?%s"?\.(?=\s*["\w])' % re.escape(self.account.encode()), b"main.", a[1],
                         flags=re.I).decode(errors="surrogateescape")
        elif sql == "":
            return self.fail(0, ERR_SQL, "HS.OLEDBINFO: no such catalog") + (0, 0)
        else:
            c.types = CATALOG_TYPES
        stmt = P()
        if lib.sqlite3_prepare_v2(self.db, sql.encode(errors="surrogateescape"), -1, ctypes.byref(stmt), None) or not stmt:
            return self.sql_fail() + (0, 0)
        c.stmt = stmt
        return (0, 0, lib.sqlite3_bind_parameter_count(stmt), kind)

    def cursor_16(self, c, a):                   # describe the result columns
        n = lib.sqlite3_column_count(c.stmt) if c.stmt else 0
        return (0, 0, n) + tuple(self.describe(c.stmt, i, c.types) for i in range(n))

    def describe(self, stmt, i, types):
        decl = (lib.sqlite3_column_decltype(stmt, i) or types.get(lib.sqlite3_column_name(stmt, i), "").encode()).decode().upper()
        m = re.match(r"^\s*([A-Z ]*?)\s*(?:\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\))?\s*$", decl)
        base = m.group(1) if m else decl
        code, prec = TYPES.get(base, TYPES["VARCHAR"])
        if m and m.group(2):
            prec = int(m.group(2))
        scale = int(m.group(3)) if m and m.group(3) else 0
        table = lib.sqlite3_column_table_name(stmt, i) or b""   # a column of a table can be updated
        name = lib.sqlite3_column_name(stmt, i) or b""
        if not table and self.kind == "UD":     # UniData names its expressions Column1, Column2 ...
            name = b"Column%d" % sum(1 for j in range(i + 1) if not lib.sqlite3_column_table_name(stmt, j))
        ints = [i + 1, code, prec, scale, prec, 1, code, 0, prec, 1 if table else 0] + ([0] if self.kind == "UV" else [])
        strs = [name, name, table, b"", b""]     # label, name, table, format, conversion
        return struct.pack(">%di" % (len(ints) + 5), *(ints + [len(s) for s in strs])) + b"".join(strs) + b"\0"

    def cursor_6(self, c, a):                    # parameter definition: types are not needed
        return (0, 0)

    def cursor_1(self, c, a):                    # bind the values, as text; the null mark binds NULL
        c.params = {i + 1: v for i, v in enumerate(a[2:2 + a[1]])}
        return (0, 0)

    def cursor_9(self, c, a):                    # execute
        if c.outs is not None:                   # XTOOLSUB: its arguments come back by cursor_17
            c.outs[0] = c.params.get(1, b"")
            return (0, 0, self.iso, 0)
        if not c.stmt:
            return self.fail(0, ERR_SQL, "Statement not prepared") + (self.iso, 0)
        lib.sqlite3_reset(c.stmt); lib.sqlite3_clear_bindings(c.stmt)
        for k, v in c.params.items():
            if v == SQL_NULL:
                lib.sqlite3_bind_null(c.stmt, k)
            else:
                lib.sqlite3_bind_text(c.stmt, k, v, len(v), TRANSIENT)
        if not self.autocommit and self.tx_level == 0 and lib.sqlite3_get_autocommit(self.db):
            self.exec("BEGIN")                   # autocommit off: work stays open until commit
        if lib.sqlite3_column_count(c.stmt):
            c.done = False                       # rows are read by fetch
            return (0, 0, self.iso, 0)
        rc = lib.sqlite3_step(c.stmt)
        lib.sqlite3_reset(c.stmt)
        if rc != DONE:
            return self.sql_fail() + (self.iso, 0)
        return (0, 0, self.iso, lib.sqlite3_changes(self.db))

    def cursor_10(self, c, a):                   # fetch a batch of rows
        rows, size, more = [], 0, 0
        while not c.done:
            rc = lib.sqlite3_step(c.stmt)
            if rc == DONE:
                c.done = True; lib.sqlite3_reset(c.stmt); break
            if rc != ROW:
                c.done = True; lib.sqlite3_reset(c.stmt)
                return self.sql_fail()
            row = []
            for i in range(lib.sqlite3_column_count(c.stmt)):
                if lib.sqlite3_column_type(c.stmt, i) == 5:
                    row.append(SQL_NULL)
                else:
                    p, n = lib.sqlite3_column_blob(c.stmt, i), lib.sqlite3_column_bytes(c.stmt, i)
                    row.append(ctypes.string_at(p, n) if n else b"")
            rows.append(row); size += sum(len(v) for v in row)
            if size >= a[1]:
                more = 1; break
        if not rows:
            return (0, 0, 0)
        cells = [v for r in rows for v in r]
        head, data = struct.pack(">4i", len(rows), size, more, len(cells)), b""
        for v in cells:
            head += struct.pack(">3i", len(data), len(v), 1); data += v
        return (0, 0, len(rows), head, data, self.iso)

    def cursor_17(self, c, a):                   # output parameters: SQLite statements have none
        return (0, 0, len(c.outs)) + tuple(c.outs) if c.outs else (0, 0, 0)

    def cursor_2(self, c, a):                    # cancel
        if c.stmt:
            lib.sqlite3_reset(c.stmt)
        c.done = True
        return (0, 0)

    def cursor_3(self, c, a):                    # close
        if c.stmt:
            lib.sqlite3_finalize(c.stmt)
        del self.cursors[a[0]]
        return (0, 0)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    global CONFIG
    ap = argparse.ArgumentParser()
    ap.add_argument("--data", required=True)
    ap.add_argument("--user", required=True)
    ap.add_argument("--password", required=True)
    ap.add_argument("--port", type=int, default=0)
    CONFIG = ap.parse_args()
    os.makedirs(CONFIG.data, exist_ok=True)
    srv = Server(("127.0.0.1", CONFIG.port), Session)
    print("PORT %d" % srv.server_address[1], flush=True)
    threading.Thread(target=srv.serve_forever, daemon=True).start()
    sys.stdin.read()                             # runs until the caller closes our input
    srv.shutdown()


if __name__ == "__main__":
    main()
