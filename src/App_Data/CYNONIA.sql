-- 数据库结构与初始数据（SQLite，由启动脚本在数据库文件不存在时执行）
CREATE TABLE [CYNONIA_AllClass] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [ClassName] VARCHAR(50), [Alias] VARCHAR(50) DEFAULT '-1', [ClassType] INT DEFAULT 1, [ParentID] INT DEFAULT 0, [ParentStr] VARCHAR(255) DEFAULT '0', [ChildStr] VARCHAR(255) DEFAULT '', [Child] INT DEFAULT 0, [Depth] INT DEFAULT 0, [RootId] INT DEFAULT 0, [Orders] INT DEFAULT 0, [Info] MEMO, [ServiceICO] VARCHAR(255), [Page_title] VARCHAR(255), [Page_key] VARCHAR(255), [Page_directions] VARCHAR(255), [IsSys] BIT DEFAULT 0);
CREATE TABLE [CYNONIA_Article] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [Title] VARCHAR(255), [ArtContent] MEMO, [ArticleClassId] INT DEFAULT 0, [LinkShowIds] VARCHAR(255) DEFAULT ' ', [ReadCount] INT DEFAULT 0, [AddTime] DATETIME, [IsSys] BIT DEFAULT 0);
CREATE TABLE [CYNONIA_ShowList] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [Title] VARCHAR(255), [ShowClassId] INT DEFAULT 0, [ShowUrl] MEMO, [ShowInfo] MEMO, [ShowType] INT DEFAULT 0, [ReadCount] INT DEFAULT 0, [AddTime] DATETIME);
CREATE TABLE [CYNONIA_Down] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [DownName] VARCHAR(255), [DownClassType] INT DEFAULT 0, [DownVer] VARCHAR(50), [DownMust] VARCHAR(255), [DownSpace] VARCHAR(50), [AddTime] DATETIME, [DownNum] INT DEFAULT 0, [DownInfo] MEMO, [DownUrl] VARCHAR(255), [FacePic] VARCHAR(255));
CREATE TABLE [CYNONIA_AD] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [PicUrl] VARCHAR(255), [PicAlt] VARCHAR(255), [LinkUrl] VARCHAR(255), [Code] MEMO, [AdShowType] INT DEFAULT 1, [AdType] INT DEFAULT 1);
CREATE TABLE [CYNONIA_Contact] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [Tel] VARCHAR(50), [Fax] VARCHAR(50), [QQ] VARCHAR(50), [Mail] VARCHAR(100), [Address] VARCHAR(255), [ServiceTel] VARCHAR(255), [Logo] VARCHAR(255));
CREATE TABLE [CYNONIA_Messages] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [MessageName] VARCHAR(50), [MessageTel] VARCHAR(100), [MessageContent] MEMO, [Remark] VARCHAR(255));
CREATE TABLE [CYNONIA_Manage] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [UserName] VARCHAR(50), [PassWord] VARCHAR(50));
CREATE TABLE [CYNONIA_Setting] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [SiteName] VARCHAR(255), [SiteUrl] VARCHAR(255), [SiteTitle] VARCHAR(255), [Sitemii] VARCHAR(50), [CompanyName] VARCHAR(255), [keywords] VARCHAR(255), [description] VARCHAR(255), [Logo] VARCHAR(255), [ShareCode] MEMO, [StatisticalCode] MEMO, [ContactName] VARCHAR(50), [ContactAddress] VARCHAR(255), [ContactTel] VARCHAR(50), [ContactFax] VARCHAR(50), [ContactMail] VARCHAR(100), [ContactZip] VARCHAR(20), [ContactQQ] VARCHAR(50), [CYNONIA_UserName] VARCHAR(50), [CYNONIA_PassWord] VARCHAR(50), [CYNONIA_SN] VARCHAR(50), [RegCode] VARCHAR(255));
CREATE TABLE [CYNONIA_Template] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [TemplateName] VARCHAR(50), [TemplatePath] VARCHAR(255), [ICO] VARCHAR(255), [LogoSize] VARCHAR(50), [Is3G] BIT DEFAULT 0, [IsDefault] BIT DEFAULT 0);
CREATE TABLE [CYNONIA_ShortURL] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [ShortUrl] VARCHAR(50), [RelUrl] VARCHAR(255));
CREATE TABLE [CYNONIA_Item] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [ItemName] VARCHAR(50), [ClassId] INT DEFAULT 0, [ClassType] INT DEFAULT 0, [ShowId] INT DEFAULT 0, [ShowStyle] INT DEFAULT 0, [OutLinkUrl] VARCHAR(255), [FacePic] VARCHAR(255), [Remark] VARCHAR(255), [Orders] INT DEFAULT 0, [SiteType] INT DEFAULT 1);
CREATE TABLE [CYNONIA_Labels] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [LabelName] VARCHAR(50));

INSERT INTO [CYNONIA_AllClass] ([ClassName],[Alias],[ClassType],[ParentID],[ParentStr],[ChildStr],[Child],[Depth],[RootId],[Orders],[IsSys]) VALUES
('关于我们','about',1,0,'0','1',0,0,1,1,1),
('新闻动态','news',1,0,'0','2,3',1,0,2,2,0),
('公司新闻','-1',1,2,'2','3',0,1,2,3,0),
('产品中心','products',2,0,'0','4,5',1,0,3,4,0),
('办公设备','-1',2,4,'4','5',0,1,3,5,0),
('软件下载','soft',3,0,'0','6',0,0,4,6,0);

INSERT INTO [CYNONIA_Article] ([Title],[ArtContent],[ArticleClassId],[LinkShowIds],[ReadCount],[AddTime],[IsSys]) VALUES
('公司简介','<p>本公司成立于2008年，专注于办公设备的研发与销售。</p>',1,' ',0,'2013-01-01 09:00:00',1),
('企业文化','<p>诚信、专业、创新。</p>',1,' ',0,'2013-01-02 09:00:00',0),
('新品发布会圆满结束','<p>公司新品发布会于本月在总部举行，<b>多款新品</b>同时亮相，吸引了众多客户与媒体到场参观。</p>',3,'1,2,',0,'2013-02-01 09:00:00',0),
('行业展会邀请函','<p>欢迎莅临我司展位。</p>',2,' ',0,'2013-02-10 09:00:00',0);

INSERT INTO [CYNONIA_ShowList] ([Title],[ShowClassId],[ShowUrl],[ShowInfo],[ShowType],[ReadCount],[AddTime]) VALUES
('激光打印机',5,'p1.jpg|CYNONIA|/products-4.html
p2.jpg','<p>高速黑白激光打印机。</p>',1,0,'2013-03-01 09:00:00'),
('扫描仪',5,'p3.jpg|CYNONIA|http://www.example.com/','<p>高清扫描仪。</p>',1,0,'2013-03-02 09:00:00');

INSERT INTO [CYNONIA_ShortURL] ([ShortUrl],[RelUrl]) VALUES ('prod4','/products-4.html'),('home','/');

INSERT INTO [CYNONIA_Down] ([DownName],[DownClassType],[DownVer],[DownMust],[DownSpace],[AddTime],[DownNum],[DownInfo],[DownUrl],[FacePic]) VALUES
('打印机驱动',6,'1.0','Windows XP/7','2MB','2013-04-01 00:00:00',0,'<p>打印机驱动程序。</p>','/uploads/driver.zip','d1.jpg'),
('未分类软件',0,'1.0',' ','1MB','2013-04-02 00:00:00',0,' ',' ',' ');

INSERT INTO [CYNONIA_AD] ([PicUrl],[PicAlt],[LinkUrl],[Code],[AdShowType],[AdType]) VALUES
('ad1.jpg','首页大图','/','',1,1),
('ad2.jpg','文章列表广告','/products-4.html','',1,2),
('ad3.jpg','文章页广告','/message.html','',1,3),
('ad4.jpg','栏目顶部广告','/','',1,4);

INSERT INTO [CYNONIA_Contact] ([Tel],[Fax],[QQ],[Mail],[Address],[ServiceTel],[Logo]) VALUES
('010-12345678','010-12345679','10001','info@example.com','北京市海淀区示例路1号','400-800-1234,售前客服#400-800-5678,售后客服','3G_Logo.jpg');

INSERT INTO [CYNONIA_Messages] ([MessageName],[MessageTel],[MessageContent],[Remark]) VALUES ('张三','zhangsan@example.com','请问打印机有现货吗？','none');

INSERT INTO [CYNONIA_Manage] ([UserName],[PassWord]) VALUES ('admin','21232F297A57A5A743894A0E4A801FC3');

INSERT INTO [CYNONIA_Setting] ([SiteName],[SiteUrl],[SiteTitle],[Sitemii],[CompanyName],[keywords],[description],[Logo],[ShareCode],[StatisticalCode],[ContactName],[ContactAddress],[ContactTel],[ContactFax],[ContactMail],[ContactZip],[ContactQQ],[CYNONIA_UserName],[CYNONIA_PassWord],[CYNONIA_SN],[RegCode]) VALUES
('示例科技','http://127.0.0.1:8080/','示例科技有限公司','京ICP备00000000号','示例科技有限公司','办公设备,打印机','示例科技有限公司专注于办公设备。','PC_Logo.jpg',' ',' ','王经理','北京市海淀区示例路1号','010-12345678','010-12345679','info@example.com','100000','10001','','','','');

INSERT INTO [CYNONIA_Template] ([TemplateName],[TemplatePath],[ICO],[LogoSize],[Is3G],[IsDefault]) VALUES
('默认模板','Default','index.jpg','200*60',0,1),
('3G模板','3G','index.jpg','100*40',1,1);

INSERT INTO [CYNONIA_Item] ([ItemName],[ClassId],[ClassType],[ShowId],[ShowStyle],[OutLinkUrl],[FacePic],[Remark],[Orders],[SiteType]) VALUES
('公司简介',1,1,1,2,' ','i1.jpg',' ',1,2),
('新闻动态',2,1,0,1,' ','i2.jpg',' ',2,2),
('产品中心',4,2,0,1,' ','i3.jpg',' ',3,2),
('激光打印机',5,2,1,2,' ','i4.jpg',' ',4,2),
('官方网站',0,4,0,0,'http://www.example.com/','i5.jpg',' ',5,2),
('关于我们',1,1,0,1,' ',' ',' ',1,1),
('新闻动态',2,1,0,1,' ',' ',' ',2,1),
('产品中心',4,2,0,1,' ',' ',' ',3,1),
('软件下载',0,3,0,1,' ',' ',' ',4,1),
('在线留言',0,4,0,0,'message.html',' ',' ',5,1),
('网站地图',0,4,0,0,'SiteMap_PC.aspx',' ',' ',6,1);

INSERT INTO [CYNONIA_Labels] ([LabelName]) VALUES ('打印机'),('扫描仪'),('办公设备');
