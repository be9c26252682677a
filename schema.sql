-- The tables and columns the jobs read, one section a database. A section starts with a line
-- "-- database: <file>" (the path under the working folder); the "sj" section makes both
-- bin/sj1.mdb (first semester) and bin/sj2.mdb (second semester).

-- database: bin/year_table.mdb
-- time_table: the row u1 = '2' holds where the second semester starts: st2 is its first ano, stw its first week.
CREATE TABLE time_table (u1 TEXT, st2 INTEGER, stw INTEGER);
-- year_table: one row a lesson period of the school year, in order of ano.
-- ailsu: '1' school day, '4' event day, '5' short day, other values no lessons.
CREATE TABLE year_table (ano INTEGER PRIMARY KEY, aweekt TEXT, adate TEXT, aday TEXT, ailsu TEXT, asubj TEXT);

-- database: sj
-- A subject's lessons in order (국 and the other subject codes, 창 for the creative activities, 통 for the integrated subjects).
CREATE TABLE 국 (sno INTEGER, sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, stjun TEXT, ayoung TEXT);
CREATE TABLE 창 (sno INTEGER, sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, stjun TEXT, ayoung TEXT);
CREATE TABLE 통 (sno INTEGER, sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, stjun TEXT, ayoung TEXT);
-- 주: the theme-integrated lessons (sgno order), ano the theme project of tong.
CREATE TABLE 주 (sgno INTEGER, ano INTEGER, sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, stjun TEXT, subj TEXT,
    so_title TEXT, mmdd TEXT, yuil TEXT, gyosi TEXT, big_title TEXT, sigi TEXT, w_ssub TEXT, aweekt TEXT, w_chasi TEXT,
    wwsub TEXT, w_nae TEXT, sp_t TEXT);
-- 행: the events that stand in for lessons on event days (ailsu '4').
CREATE TABLE 행 (sno INTEGER, sub TEXT, nae TEXT, subj TEXT);
-- tong: the theme projects.
CREATE TABLE tong (ano INTEGER, bigo TEXT, big_title TEXT);
CREATE TABLE tongnae (ano INTEGER, sgno INTEGER, mmdd TEXT);
CREATE TABLE tong_h (ano INTEGER, sgno INTEGER, mmdd TEXT);

-- database: sm_md.mdb
-- ypone, yptwo: the period of each week (pw) of the first and second semester.
CREATE TABLE ypone (pw INTEGER, pd TEXT);
CREATE TABLE yptwo (pw INTEGER, pd TEXT);
