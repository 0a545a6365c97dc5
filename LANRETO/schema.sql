-- Local database of the reader, created beside the programs when it is absent.
create table nativebooklist (sid integer primary key autoincrement, imgsrc varchar(255), catalogid integer, version varchar(50), downloaddate datetime, updatedate datetime, nativecid integer default 1, name varchar(255), bookid integer, typeid integer, ccatalogid integer, size varchar(50), createdate datetime);
create table downloadlist (sid integer primary key autoincrement, imgsrc varchar(255), catalogid integer, version varchar(50), downloaddate datetime, updatedate datetime, state integer default 0, last_breifId varchar(255), last_imgId varchar(255), percentage varchar(10), name varchar(255), bookid integer, typeid integer, ccatalogid integer, size varchar(50), createdate datetime);
create table collectlist (sid integer primary key autoincrement, bookid integer, name varchar(255), typeid integer, catalogid integer, version varchar(50), size varchar(50), createdate datetime);
create table bookmarklist (sid integer primary key autoincrement, bookid integer, breifid varchar(50), breifname varchar(255));
create table booklocalcatalog (sid integer primary key autoincrement, name varchar(50));
insert into booklocalcatalog (sid, name) values (1, '默认分类');
insert into booklocalcatalog (sid, name) values (2, '常用规范');
insert into booklocalcatalog (sid, name) values (3, '参考资料');
create table sysconfig (sid integer primary key, logname varchar(50) default '', logpwd varchar(50) default '', typeid integer default 0, outofdate varchar(50) default '', itemcount integer default 0, proxy_use_type integer default 0, proxy_host varchar(255) default '', proxy_port integer default 0, proxy_user_name varchar(50) default '', proxy_user_pwd varchar(50) default '', file_path varchar(255) default '', serviceQQ varchar(50) default '');
insert into sysconfig (sid, serviceQQ) values (1, '800000000');
