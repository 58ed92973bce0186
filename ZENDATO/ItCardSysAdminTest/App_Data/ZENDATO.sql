-- ZENDATO 数据库（MariaDB）

create table Manage_Function_Info (FunctionID int primary key, FunctionTitle varchar(50), TableName varchar(50), ShowColumns varchar(200), IDColumn varchar(50), OrderByColumns varchar(100), PageSize int, FindColumns varchar(200));
insert into Manage_Function_Info values (1, '新闻列表', 'News_NewsInfo', 'NewsID,Title,AddedDate,Hits', 'NewsID', 'NewsID', 10, 'Title,Content');

create table News_NewsInfo (NewsID int auto_increment primary key, Title varchar(100), Content text, AddedDate datetime, Hits int);
insert into News_NewsInfo (NewsID, Title, Content, AddedDate, Hits)
    select seq, concat('新闻标题', seq), concat('新闻内容', seq), '2026-01-01' + interval seq day, seq from seq_1_to_30;

-- 树形结构，V_Test_Tree2 按树的顺序列出，标题按层次缩进
create table Test_Tree (NoteID int primary key, ParentID int, NoteTitle varchar(50));
insert into Test_Tree values (1, 0, '公司'), (2, 1, '技术部'), (3, 2, '开发组'), (4, 2, '测试组'), (5, 1, '财务部'), (6, 0, '分公司'), (7, 6, '销售部');
create view V_Test_Tree2 as
    with recursive t (NoteID, NoteTitle, Depth, Path) as (
        select NoteID, NoteTitle, 0, cast(lpad(NoteID, 6, '0') as char(255)) from Test_Tree where ParentID = 0
        union all
        select c.NoteID, c.NoteTitle, t.Depth + 1, concat(t.Path, lpad(c.NoteID, 6, '0')) from Test_Tree c join t on c.ParentID = t.NoteID)
    select NoteID, concat(repeat('　', Depth), NoteTitle) as NoteTitle from t order by Path;

delimiter //
-- NewsID 为 null 时增加并返回新的ID，否则修改
create procedure Proc_News_Mod (in Title varchar(100), in Content text, in AddedDate datetime, in Hits int, inout NewsID int)
begin
    if NewsID is null then
        insert into News_NewsInfo (Title, Content, AddedDate, Hits) values (Title, Content, AddedDate, Hits);
        set NewsID = last_insert_id();
    else
        update News_NewsInfo n set n.Title = Title, n.Content = Content, n.AddedDate = AddedDate, n.Hits = Hits where n.NewsID = NewsID;
    end if;
end//
delimiter ;

-- 每页四条的第二页
create procedure Proc_PagerSQLTopTest ()
    select * from News_NewsInfo where NewsID in (select NewsID from (select NewsID from News_NewsInfo order by NewsID limit 4, 4) as t) order by NewsID;

-- 用户：admin 有模块 1 的权限，guest 没有
create table Person_User_Info (UserID int primary key, PersonID int, UserCode varchar(50), UserPassword varchar(50));
insert into Person_User_Info values (1, 1, 'admin', 'admin123'), (2, 2, 'guest', 'guest123');
create table Person_Info (PersonID int primary key, 姓名 varchar(50));
insert into Person_Info values (1, '张三'), (2, '李四');
create table Role_RoleUser (UserID int, RoleID int);
insert into Role_RoleUser values (1, 1), (2, 2);
create table Role_Role (RoleID int primary key, FunctionIDs varchar(200));
insert into Role_Role values (1, '1'), (2, '2');
create table Role_RoleVersion (Version varchar(20));
insert into Role_RoleVersion values ('1');
create table Dept_Department_Person (DepartmentID int, PersonID int);
insert into Dept_Department_Person values (1, 1), (1, 2);
create table Dept_Department (DepartmentID int primary key, 机构简称 varchar(50));
insert into Dept_Department values (1, '办公室');

create user if not exists 'zendato'@'localhost' identified by 'zendato';
grant all on ZENDATO.* to 'zendato'@'localhost';
