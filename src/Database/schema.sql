-- 内容管理系统与学习系统数据库中静态生成用到的表和视图（只含代码读取或过滤的列）

-- 栏目表
CREATE TABLE InfoColumnTB (
    InfoColumnPKID int NOT NULL PRIMARY KEY,
    InfoColumnTypeID int NOT NULL DEFAULT 0,          -- 父栏目ID，0 为一级栏目
    InfoColumnSiteID int NOT NULL DEFAULT 0,
    InfoColumnName nvarchar(100) NOT NULL,
    InfoColumnPrefix nvarchar(100) NULL,              -- 栏目页面名称，空则为 /List_栏目ID
    InfoColumnOutURL nvarchar(500) NULL,
    InfoColumnIsTop bit NOT NULL DEFAULT 1,
    InfoColumnViewNum int NOT NULL DEFAULT 0,         -- 排序
    InfoColumnSeoTitle nvarchar(200) NULL,
    InfoColumnSeoKey nvarchar(200) NULL,
    InfoColumnSeoDes nvarchar(500) NULL,
    InfoColumnEdittime datetime NULL
);

-- 内容表
CREATE TABLE InfoContentTB (
    InfoContentPKID int NOT NULL PRIMARY KEY,
    InfoContentColumID int NOT NULL,
    InfoContentSiteID int NOT NULL DEFAULT 0,
    InfoContentTitle nvarchar(200) NOT NULL,
    InfoContentSeoTitle nvarchar(200) NULL,
    InfoContentSeoKey nvarchar(200) NULL,
    InfoContentSeoDes nvarchar(500) NULL,
    InfoContentKeyWords nvarchar(200) NULL,
    InfoContentSummary nvarchar(4000) NULL,
    InfoContentContent nvarchar(4000) NULL,
    InfoContentAuthor nvarchar(100) NULL,
    InfoContentSource nvarchar(100) NULL,
    InfoContentSourceUrl nvarchar(500) NULL,
    InfoContentImgName nvarchar(200) NULL,
    InfoContentOutUrl nvarchar(500) NULL,
    InfoContentReliseTime datetime NULL,
    InfoContentOrder int NOT NULL DEFAULT 0,
    InfoContentIsPass bit NOT NULL DEFAULT 0,
    InfoContentIsCheck bit NOT NULL DEFAULT 0,
    InfoContentIsTop bit NOT NULL DEFAULT 0
);
GO

-- 内容视图：内容及其栏目名、父栏目ID、父栏目名
CREATE VIEW View_InfoContentTB AS
SELECT c.*, col.InfoColumnName, col.InfoColumnTypeID, parent.InfoColumnName AS InfoColumnFartherName
FROM InfoContentTB c
LEFT JOIN InfoColumnTB col ON c.InfoContentColumID = col.InfoColumnPKID
LEFT JOIN InfoColumnTB parent ON col.InfoColumnTypeID = parent.InfoColumnPKID;
GO

-- 学习系统学员表
CREATE TABLE Student (
    S_ID int NOT NULL PRIMARY KEY,
    S_Name nvarchar(50) NOT NULL,
    S_PassWord nvarchar(100) NULL,
    S_NickName nvarchar(50) NULL,
    S_RealName nvarchar(50) NULL,
    S_Sex int NULL,
    S_Email nvarchar(100) NULL,
    S_Telephone nvarchar(50) NULL,
    S_Address nvarchar(200) NULL,
    S_MailCode int NULL,
    S_RegDate datetime NULL,
    S_LastLogin datetime NULL,
    S_Type int NULL,
    S_State int NOT NULL DEFAULT 1,
    S_Money int NOT NULL DEFAULT 0
);
