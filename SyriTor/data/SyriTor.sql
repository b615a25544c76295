-- Schema of data\SyriTor.db, the database of terminals, published media and downloads.
-- SQL in MainForm.cs, MyServer.cs, XUC_StepPage_4_Output.cs, XUC_Terminal.Designer.cs and
-- AdPlayListCard3*.cs names these columns. Whole numbers are declared INT: System.Data.SQLite
-- returns INT as Int32, which the code's (int) casts of Online and State need (INTEGER comes
-- back as Int64). Fid is the row id the code reads back after an insert.
-- Build: sqlite3 SyriTor.db < SyriTor.sql (small pages keep the empty file at 4 KB)

PRAGMA page_size = 512;

CREATE TABLE Terminal (
    SN_MACHINE TEXT,
    Name TEXT UNIQUE,
    IP TEXT,
    Mac TEXT,
    Screen TEXT,
    TerminalType TEXT,
    Online INT,
    State INT,
    Disks TEXT,
    HeartbeatTime TEXT,
    SchPath TEXT,
    SchLastModify TEXT,
    TimeConfigLastModify TEXT
);

CREATE TABLE Media (
    Fid INTEGER PRIMARY KEY AUTOINCREMENT,
    Sig TEXT,
    Sig1 TEXT,
    Sig5159 TEXT,
    Path TEXT,
    Path1 TEXT,
    Path5159 TEXT,
    LastModify TEXT,
    RefCount INT
);

CREATE TABLE Download (
    TerminalID TEXT,
    Total INT,
    MediaTotal INT,
    CurrentCount INT,
    DownLoadNum INT
);
