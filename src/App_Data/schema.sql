-- The database: one table per service, then the seed rows. Run once when the database file is created.

create table if not exists sys_users (
  uid INTEGER primary key,
  username TEXT not null default '',
  email TEXT not null default '',
  mobile TEXT not null default '',
  password TEXT not null default '',
  userrid INT not null default 0,
  admingid INT not null default 0,
  nickname TEXT not null default '',
  avatar TEXT not null default '',
  paycredits INT not null default 0,
  rankcredits INT not null default 0,
  verifyemail INT not null default 0,
  verifymobile INT not null default 0,
  liftbantime DATETIME not null default '1970-01-01 00:00:00',
  salt TEXT not null default '',
  actions TEXT not null default '',
  money DECIMAL not null default 0,
  virtualmoney DECIMAL not null default 0,
  role INT not null default 0,
  islogin INT not null default 0,
  identitys TEXT not null default '',
  companyid BIGINT not null default 0,
  departmentid BIGINT not null default 0,
  positionid BIGINT not null default 0
);

create table if not exists sys_userdetails (
  uid INTEGER primary key,
  lastvisittime DATETIME not null default '1970-01-01 00:00:00',
  lastvisitip TEXT not null default '',
  lastvisitrgid INT not null default 0,
  registertime DATETIME not null default '1970-01-01 00:00:00',
  registerip TEXT not null default '',
  registerrgid INT not null default 0,
  gender INT not null default 0,
  realname TEXT not null default '',
  bday DATETIME not null default '1970-01-01 00:00:00',
  idcard TEXT not null default '',
  regionid INT not null default 0,
  address TEXT not null default '',
  bio TEXT not null default ''
);

create table if not exists sys_userranks (
  id INTEGER primary key,
  system INT not null default 0,
  title TEXT not null default '',
  subtitle TEXT not null default '',
  avatar TEXT not null default '',
  creditslower INT not null default 0,
  creditsupper INT not null default 0,
  limitdays INT not null default 0,
  moneylower DECIMAL not null default 0,
  moneysupper DECIMAL not null default 0,
  moneybuy DECIMAL not null default 0,
  creditsbuy DECIMAL not null default 0
);

create table if not exists user_loginfaillogs (
  id INTEGER primary key,
  loginip TEXT not null default '',
  failtimes INT not null default 0,
  lastlogintime DATETIME not null default '1970-01-01 00:00:00'
);

create table if not exists sys_onlineusers (
  olid INTEGER primary key,
  uid BIGINT not null default 0,
  sid TEXT not null default '',
  nickname TEXT not null default '',
  ip TEXT not null default '',
  regionid INT not null default 0,
  updatetime DATETIME not null default '1970-01-01 00:00:00'
);

create table if not exists sys_admingroups (
  admingid INTEGER primary key,
  title TEXT not null default '',
  actionlist TEXT not null default ''
);

create table if not exists sys_adminactions (
  adminaid INTEGER primary key,
  parentid BIGINT not null default 0,
  title TEXT not null default '',
  area TEXT not null default '',
  controller TEXT not null default '',
  action TEXT not null default '',
  displayorder INT not null default 0,
  grade INT not null default 0,
  type INT not null default 0
);

create table if not exists sys_adminroleaction (
  id INTEGER primary key,
  roleid BIGINT not null default 0,
  actionid BIGINT not null default 0,
  actionvalue TEXT not null default '',
  sort INT not null default 0,
  adduid BIGINT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00'
);

create table if not exists sys_adminroleuser (
  id INTEGER primary key,
  uid BIGINT not null default 0,
  roleid BIGINT not null default 0,
  sort INT not null default 0,
  adduid BIGINT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00'
);

create table if not exists sys_adminoperatelogs (
  id INTEGER primary key,
  uid BIGINT not null default 0,
  nickname TEXT not null default '',
  admingid INT not null default 0,
  operation TEXT not null default '',
  description TEXT not null default '',
  ip TEXT not null default '',
  operatetime DATETIME not null default '1970-01-01 00:00:00'
);

create table if not exists sys_menu (
  id INTEGER primary key,
  fatherid BIGINT not null default 0,
  name TEXT not null default '',
  adress TEXT not null default '',
  stylevalue TEXT not null default '',
  actionvalue TEXT not null default '',
  levelcount INT not null default 0,
  sort INT not null default 0,
  type INT not null default 0,
  islock INT not null default 0,
  iscurrency INT not null default 0,
  isshow INT not null default 1
);

-- Seed: the super administrator (admin / admin123), the admin groups, the default ranks.
insert into sys_users(uid,username,email,mobile,password,userrid,admingid,nickname,salt) values
  (1,'admin','admin@example.com','13800000000','dd31ec57886751c5674ee77c2f10f443',2,2,'超级管理员','a1b2c3');
insert into sys_userdetails(uid,registertime,realname) values (1,'2026-01-01 00:00:00','超级管理员');

insert into sys_admingroups(admingid,title,actionlist) values (1,'管理员',''),(2,'超级管理员','');

insert into sys_userranks(id,system,title,creditslower,creditsupper) values
  (1,1,'禁止访问',0,0),
  (2,1,'游客',0,0),
  (3,0,'普通会员',0,1000),
  (4,0,'高级会员',1000,100000000);

-- Seed: the admin shell's actions and menu.
insert into sys_adminactions(adminaid,parentid,title,area,controller,action,displayorder,grade,type) values
  (1,0,'后台首页','','','',1,1,0),
  (2,1,'后台框架','admin','home','index',1,2,1),
  (3,1,'后台主页','admin','home','main',2,2,1),
  (4,1,'运行信息','admin','home','shopruninfo',3,2,1);

insert into sys_menu(id,fatherid,name,adress,levelcount,sort) values
  (1,0,'系统首页','',0,1),
  (2,1,'后台主页','/admin/home/main',1,1),
  (3,1,'运行信息','/admin/home/shopruninfo',1,2);

-- Regions: provinces, cities and counties.
create table if not exists sys_regions (
  regionid INTEGER primary key,
  parentid INT not null default 0,
  layer INT not null default 0,
  name TEXT not null default '',
  provinceid INT not null default 0,
  cityid INT not null default 0
);

insert into sys_regions(regionid,parentid,layer,name,provinceid,cityid) values
  (110000,0,1,'北京市',0,0),
  (110100,110000,2,'北京市',110000,0),
  (110101,110100,3,'东城区',110000,110100),
  (110102,110100,3,'西城区',110000,110100),
  (110105,110100,3,'朝阳区',110000,110100),
  (310000,0,1,'上海市',0,0),
  (310100,310000,2,'上海市',310000,0),
  (310101,310100,3,'黄浦区',310000,310100),
  (310104,310100,3,'徐汇区',310000,310100),
  (440000,0,1,'广东省',0,0),
  (440100,440000,2,'广州市',440000,0),
  (440103,440100,3,'荔湾区',440000,440100),
  (440106,440100,3,'天河区',440000,440100),
  (440300,440000,2,'深圳市',440000,0),
  (440304,440300,3,'福田区',440000,440300),
  (440305,440300,3,'南山区',440000,440300);

-- Issues #8 and #9 (admin SiteController): site content tables, then the admin actions and menu of the site pages (ids 400-499).
create table if not exists site_newstypes (
  NewsTypeId INTEGER primary key,
  Name TEXT not null default '',
  DisplayOrder INT not null default 0,
  language INT not null default 0,
  base_id INT not null default 0,
  listImg TEXT not null default '',
  remark TEXT not null default '',
  isshow INT not null default 0,
  father_id INT not null default 0,
  levelId INT not null default 0
);

create table if not exists site_news (
  NewsId INTEGER primary key,
  NewsTypeId INT not null default 0,
  IsShow INT not null default 0,
  IsTop INT not null default 0,
  IsHome INT not null default 0,
  DisplayOrder INT not null default 0,
  AddTime DATETIME not null default '1970-01-01 00:00:00',
  Title TEXT not null default '',
  Url TEXT not null default '',
  Body TEXT not null default '',
  language INT not null default 0,
  base_id INT not null default 0,
  listImg TEXT not null default '',
  comment INT not null default 0,
  reviews INT not null default 0,
  reviewbad INT not null default 0,
  Subtitle TEXT not null default '',
  Remark TEXT not null default '',
  seotitle TEXT not null default '',
  seokeyword TEXT not null default '',
  seodes TEXT not null default ''
);

create table if not exists site_newssection (
  id INTEGER primary key,
  number TEXT not null default '',
  newsid BIGINT not null default 0,
  newstypeid BIGINT not null default 0,
  type INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  title TEXT not null default '',
  subtitle TEXT not null default '',
  abstracts TEXT not null default '',
  body TEXT not null default '',
  paragraphid BIGINT not null default 0,
  sort INT not null default 0
);

create table if not exists site_newsfile (
  id INTEGER primary key,
  name TEXT not null default '',
  createtime DATETIME not null default '1970-01-01 00:00:00',
  path TEXT not null default '',
  extension TEXT not null default '',
  size BIGINT not null default 0,
  playtime INT not null default 0,
  description TEXT not null default '',
  article_id BIGINT not null default 0,
  sort INT not null default 0,
  paragraph_id BIGINT not null default 0,
  type INT not null default 0,
  down INT not null default 0,
  filecover TEXT not null default '',
  liketimes INT not null default 0,
  readtimes INT not null default 0,
  title TEXT not null default ''
);

create table if not exists site_newuser (
  id INTEGER primary key,
  uid BIGINT not null default 0,
  createtime DATETIME not null default '1970-01-01 00:00:00',
  ischeck INT not null default 0,
  checktime DATETIME not null default '1970-01-01 00:00:00',
  explanation TEXT not null default '',
  adminid BIGINT not null default 0,
  modulecode INT not null default 0
);

create table if not exists site_newcomment (
  id INTEGER primary key,
  nid INT not null default 0,
  uid INT not null default 0,
  nickname TEXT not null default '',
  parentid INT not null default 0,
  message TEXT not null default '',
  reviewtime DATETIME not null default '1970-01-01 00:00:00',
  zancount INT not null default 0,
  capingcount INT not null default 0,
  ip TEXT not null default '',
  verifycode INT not null default 0
);

create table if not exists site_advertpositions (
  adposid INTEGER primary key,
  displayorder INT not null default 0,
  title TEXT not null default '',
  description TEXT not null default ''
);

create table if not exists site_adverts (
  adid INTEGER primary key,
  clickcount INT not null default 0,
  adposid BIGINT not null default 0,
  state INT not null default 0,
  starttime DATETIME not null default '1970-01-01 00:00:00',
  endtime DATETIME not null default '1970-01-01 00:00:00',
  displayorder INT not null default 0,
  title TEXT not null default '',
  image TEXT not null default '',
  url TEXT not null default '',
  extfield1 TEXT not null default '',
  extfield2 TEXT not null default '',
  extfield3 TEXT not null default '',
  extfield4 TEXT not null default '',
  extfield5 TEXT not null default ''
);

create table if not exists site_friendlinks (
  id INTEGER primary key,
  name TEXT not null default '',
  title TEXT not null default '',
  logo TEXT not null default '',
  url TEXT not null default '',
  target INT not null default 0,
  displayorder INT not null default 0,
  type_id BIGINT not null default 0
);

create table if not exists site_linktype (
  id INTEGER primary key,
  name TEXT not null default '',
  listimg TEXT not null default '',
  introduce TEXT not null default '',
  father_id INT not null default 0,
  sort INT not null default 0,
  createtime DATETIME not null default '1970-01-01 00:00:00',
  islock INT not null default 0,
  iscandel INT not null default 0
);

create table if not exists site_helps (
  id INTEGER primary key,
  pid INT not null default 0,
  title TEXT not null default '',
  url TEXT not null default '',
  description TEXT not null default '',
  displayorder INT not null default 0,
  language INT not null default 0,
  state INT not null default 0
);

create table if not exists site_downtype (
  id INTEGER primary key,
  name TEXT not null default '',
  listimg TEXT not null default '',
  introduce TEXT not null default '',
  fatherid INT not null default 0,
  sort INT not null default 0,
  language INT not null default 0,
  islock INT not null default 0,
  createtime DATETIME not null default '1970-01-01 00:00:00'
);

create table if not exists site_download (
  id INTEGER primary key,
  name TEXT not null default '',
  listimg TEXT not null default '',
  introduce TEXT not null default '',
  fatherid INT not null default 0,
  sort INT not null default 0,
  language INT not null default 0,
  islock INT not null default 0,
  createtime DATETIME not null default '1970-01-01 00:00:00',
  filepath TEXT not null default '',
  loadtimes INT not null default 0,
  fileformat TEXT not null default '',
  filesize INT not null default 0,
  type_id INT not null default 0
);

create table if not exists site_info (
  id INTEGER primary key,
  number TEXT not null default '',
  code TEXT not null default '',
  title TEXT not null default '',
  subtitle TEXT not null default '',
  abstracts TEXT not null default '',
  tags TEXT not null default '',
  createtime DATETIME not null default '1970-01-01 00:00:00',
  videopath TEXT not null default '',
  audiopath TEXT not null default '',
  bannerimg TEXT not null default '',
  listimg TEXT not null default '',
  levelcode INT not null default 0,
  father_id INT not null default 0,
  introduction TEXT not null default '',
  description TEXT not null default '',
  sort INT not null default 0,
  islock INT not null default 0,
  isdel INT not null default 0,
  deltime DATETIME not null default '1970-01-01 00:00:00',
  del_uid BIGINT not null default 0,
  language INT not null default 0,
  canDel INT not null default 0,
  canAddChild INT not null default 0,
  linkurl TEXT not null default '',
  isCanEdit INT not null default 0,
  levecount INT not null default 0
);

create table if not exists site_infoedite (
  id INTEGER primary key,
  number TEXT not null default '',
  name TEXT not null default '',
  isshowabstract INT not null default 0,
  isshowtags INT not null default 0,
  isshowvideo INT not null default 0,
  isshowaudio INT not null default 0,
  isshowbannerimg INT not null default 0,
  isshowlistimg INT not null default 0,
  isshowlevelcode INT not null default 0,
  isshowdescription INT not null default 0,
  isshowlanguage INT not null default 0
);

create table if not exists site_message (
  id INTEGER primary key,
  title TEXT not null default '',
  createtime DATETIME not null default '1970-01-01 00:00:00',
  contents TEXT not null default '',
  userName TEXT not null default '',
  email TEXT not null default '',
  phone TEXT not null default '',
  islook INT not null default 0,
  source INT not null default 0,
  user_id BIGINT not null default 0,
  sourcetype INT not null default 0,
  modulecode INT not null default 0
);

create table if not exists site_navs (
  Id INTEGER primary key,
  Pid BIGINT not null default 0,
  Name TEXT not null default '',
  Title TEXT not null default '',
  Url TEXT not null default '',
  Target INT not null default 0,
  DisplayOrder INT not null default 0
);

insert into sys_adminactions(adminaid,parentid,title,area,controller,action,displayorder,grade,type) values
  (400,0,'网站管理','','','',4,1,0),
  (401,400,'新闻类型列表','admin','site','site_newstypeslist',1,2,1),
  (402,400,'新闻类型添加','admin','site','site_newstypesadd',2,2,1),
  (403,400,'新闻类型编辑','admin','site','site_newstypesedit',3,2,1),
  (404,400,'新闻类型删除','admin','site','site_newstypesdel',4,2,1),
  (405,400,'新闻详情','admin','site','site_newsinfo',5,2,1),
  (406,400,'新闻列表','admin','site','site_newslist',6,2,1),
  (407,400,'新闻添加','admin','site','site_newsadd',7,2,1),
  (408,400,'新闻编辑','admin','site','site_newsedit',8,2,1),
  (409,400,'新闻删除','admin','site','site_newsdel',9,2,1),
  (410,400,'新闻段落列表','admin','site','site_newssectionlist',10,2,1),
  (411,400,'新闻段落添加','admin','site','site_newssectionadd',11,2,1),
  (412,400,'新闻段落编辑','admin','site','site_newssectionedit',12,2,1),
  (413,400,'新闻段落删除','admin','site','site_newssectiondel',13,2,1),
  (414,400,'新闻文件选择','admin','site','site_newsgetfileselect',14,2,1),
  (415,400,'新闻文件列表','admin','site','site_newsfilelist',15,2,1),
  (416,400,'新闻文件添加','admin','site','site_newsfileadd',16,2,1),
  (417,400,'新闻文件编辑','admin','site','site_newsfileedit',17,2,1),
  (418,400,'新闻文件删除','admin','site','site_newsfiledel',18,2,1),
  (419,400,'新闻文件详情','admin','site','site_newsfileinfo',19,2,1),
  (420,400,'政务咨询编辑','admin','site','site_newuseredit',20,2,1),
  (421,400,'政务咨询删除','admin','site','site_newuserdel',21,2,1),
  (422,400,'政务咨询列表','admin','site','site_newuserlist',22,2,1),
  (423,400,'新闻评论添加','admin','site','site_newcommentadd',23,2,1),
  (424,400,'新闻评论编辑','admin','site','site_newcommentedit',24,2,1),
  (425,400,'新闻评论删除','admin','site','site_newcommentdel',25,2,1),
  (426,400,'新闻评论列表','admin','site','site_newcommentlist',26,2,1),
  (427,400,'广告位详情','admin','site','site_advertpositionsinfo',27,2,1),
  (428,400,'广告位添加','admin','site','site_advertpositionsadd',28,2,1),
  (429,400,'广告位编辑','admin','site','site_advertpositionsedit',29,2,1),
  (430,400,'广告位删除','admin','site','site_advertpositionsdel',30,2,1),
  (431,400,'广告位列表','admin','site','site_advertpositionslist',31,2,1),
  (432,400,'广告详情','admin','site','site_advertsinfo',32,2,1),
  (433,400,'广告列表','admin','site','site_advertslist',33,2,1),
  (434,400,'广告添加','admin','site','site_advertsadd',34,2,1),
  (435,400,'广告编辑','admin','site','site_advertsedit',35,2,1),
  (436,400,'广告删除','admin','site','site_advertsdel',36,2,1),
  (437,400,'友情链接添加','admin','site','site_friendlinksadd',37,2,1),
  (438,400,'友情链接编辑','admin','site','site_friendlinksedit',38,2,1),
  (439,400,'友情链接删除','admin','site','site_friendlinksdel',39,2,1),
  (440,400,'友情链接列表','admin','site','site_friendlinkslist',40,2,1),
  (441,400,'友情链接分类添加','admin','site','site_linktypeadd',41,2,1),
  (442,400,'友情链接分类编辑','admin','site','site_linktypeedit',42,2,1),
  (443,400,'友情链接分类删除','admin','site','site_linktypedel',43,2,1),
  (444,400,'友情链接分类列表','admin','site','site_linktypelist',44,2,1),
  (445,400,'帮助列表','admin','site','site_helpslist',45,2,1),
  (446,400,'帮助添加','admin','site','site_helpsadd',46,2,1),
  (447,400,'帮助编辑','admin','site','site_helpsedit',47,2,1),
  (448,400,'帮助删除','admin','site','site_helpsdel',48,2,1),
  (449,400,'帮助排序','admin','site','site_helpsupdatesort',49,2,1),
  (450,400,'帮助分类添加','admin','site','site_helpscategoryadd',50,2,1),
  (451,400,'帮助分类编辑','admin','site','site_helpscategoryedit',51,2,1),
  (452,400,'下载类型添加','admin','site','site_downtypeadd',52,2,1),
  (453,400,'下载类型编辑','admin','site','site_downtypeedit',53,2,1),
  (454,400,'下载类型删除','admin','site','site_downtypedel',54,2,1),
  (455,400,'下载类型列表','admin','site','site_downtypelist',55,2,1),
  (456,400,'下载添加','admin','site','site_downloadadd',56,2,1),
  (457,400,'下载编辑','admin','site','site_downloadedit',57,2,1),
  (458,400,'下载删除','admin','site','site_downloaddel',58,2,1),
  (459,400,'下载列表','admin','site','site_downloadlist',59,2,1),
  (460,400,'栏目信息添加','admin','site','site_infoadd',60,2,1),
  (461,400,'栏目信息编辑','admin','site','site_infoedit',61,2,1),
  (462,400,'栏目信息删除','admin','site','site_infodel',62,2,1),
  (463,400,'栏目信息列表','admin','site','site_infolist',63,2,1),
  (464,400,'栏目信息列表2','admin','site','site_infolist2',64,2,1),
  (465,400,'系统栏目添加','admin','site','site_infosystemadd',65,2,1),
  (466,400,'系统栏目编辑','admin','site','site_infosystemedit',66,2,1),
  (467,400,'系统栏目删除','admin','site','site_infosystemdel',67,2,1),
  (468,400,'系统栏目列表','admin','site','site_infosystemlist',68,2,1),
  (469,400,'栏目模型添加','admin','site','site_infoediteadd',69,2,1),
  (470,400,'栏目模型编辑','admin','site','site_infoediteedit',70,2,1),
  (471,400,'栏目模型删除','admin','site','site_infoeditedel',71,2,1),
  (472,400,'栏目模型列表','admin','site','site_infoeditelist',72,2,1),
  (473,400,'留言添加','admin','site','site_messageadd',73,2,1),
  (474,400,'留言详情','admin','site','site_messageinfo',74,2,1),
  (475,400,'留言编辑','admin','site','site_messageedit',75,2,1),
  (476,400,'留言删除','admin','site','site_messagedel',76,2,1),
  (477,400,'留言列表','admin','site','site_messagelist',77,2,1),
  (478,400,'导航列表','admin','site','site_navslist',78,2,1),
  (479,400,'导航添加','admin','site','site_navsadd',79,2,1),
  (480,400,'导航编辑','admin','site','site_navsedit',80,2,1),
  (481,400,'导航删除','admin','site','site_navsdel',81,2,1);

insert into sys_menu(id,fatherid,name,adress,levelcount,sort) values
  (400,0,'网站管理','',0,4),
  (401,400,'新闻类型','/admin/site/site_newstypeslist',1,1),
  (402,400,'新闻管理','/admin/site/site_newslist',1,2),
  (403,400,'政务咨询','/admin/site/site_newuserlist',1,3),
  (404,400,'评论管理','/admin/site/site_newcommentlist',1,4),
  (405,400,'广告位管理','/admin/site/site_advertpositionslist',1,5),
  (406,400,'广告管理','/admin/site/site_advertslist',1,6),
  (407,400,'友情链接','/admin/site/site_friendlinkslist',1,7),
  (408,400,'友情链接分类','/admin/site/site_linktypelist',1,8),
  (409,400,'帮助管理','/admin/site/site_helpslist',1,9),
  (410,400,'下载类型','/admin/site/site_downtypelist',1,10),
  (411,400,'下载管理','/admin/site/site_downloadlist',1,11),
  (412,400,'栏目信息','/admin/site/site_infolist',1,12),
  (413,400,'系统栏目','/admin/site/site_infosystemlist',1,13),
  (414,400,'栏目模型','/admin/site/site_infoeditelist',1,14),
  (415,400,'留言管理','/admin/site/site_messagelist',1,15),
  (416,400,'导航管理','/admin/site/site_navslist',1,16);
