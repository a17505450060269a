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

-- Issue #11 (cms): the CMS tree, custom fields, field groups and field values; a system column; the CMS admin menu and actions.
create table if not exists cms_content (
  id INTEGER primary key,
  type INT not null default 0,
  fatherid BIGINT not null default 0,
  language INT not null default 0,
  chid BIGINT not null default 0,
  name TEXT not null default '',
  listimg TEXT not null default '',
  introduce TEXT not null default '',
  sort INT not null default 0,
  islock INT not null default 0,
  isdel INT not null default 0,
  createtime DATETIME not null default '1970-01-01 00:00:00',
  refreshtime DATETIME not null default '1970-01-01 00:00:00',
  viewcount INT not null default 0,
  likecount INT not null default 0,
  badcommentcount INT not null default 0,
  commentcount INT not null default 0,
  collectioncount INT not null default 0,
  seotitle TEXT not null default '',
  seokeyword TEXT not null default '',
  seodes TEXT not null default '',
  issystem INT not null default 0
);

create table if not exists cms_field (
  id INTEGER primary key,
  contentid BIGINT not null default 0,
  fieldgroupid BIGINT not null default 0,
  name TEXT not null default '',
  notes TEXT not null default '',
  fieldtype INT not null default 0,
  labtype INT not null default 0,
  fieldmaxlength INT not null default 0,
  defaultfieldvalue TEXT not null default '',
  tips TEXT not null default '',
  isdisplay INT not null default 0,
  sort INT not null default 0
);

create table if not exists cms_fieldgroup (
  id INTEGER primary key,
  name TEXT not null default '',
  contentid BIGINT not null default 0,
  sort INT not null default 0
);

create table if not exists cms_fieldvalue (
  id INTEGER primary key,
  columnid BIGINT not null default 0,
  fieldgroupid BIGINT not null default 0,
  contentid BIGINT not null default 0,
  fieldid BIGINT not null default 0,
  fieldvalue TEXT not null default ''
);

insert into cms_content(id,type,fatherid,language,name,sort,createtime,refreshtime,issystem) values
  (600,1,0,100,'系统栏目',1,'2026-01-01 00:00:00','2026-01-01 00:00:00',1);

insert into sys_adminactions(adminaid,parentid,title,area,controller,action,displayorder,grade,type) values
  (600,0,'CMS内容管理','','','',60,1,0),
  (601,600,'内容列表','admin','cms','cms_contentList',1,2,1),
  (602,600,'查看内容','admin','cms','cms_contentInfo',2,2,1),
  (603,600,'添加内容','admin','cms','cms_contentAdd',3,2,1),
  (604,600,'编辑内容','admin','cms','cms_contentEdit',4,2,1),
  (605,600,'删除内容','admin','cms','cms_contentDel',5,2,1),
  (606,600,'字段列表','admin','cms','cms_fieldList',6,2,1),
  (607,600,'查看字段','admin','cms','cms_fieldInfo',7,2,1),
  (608,600,'添加字段','admin','cms','cms_fieldAdd',8,2,1),
  (609,600,'编辑字段','admin','cms','cms_fieldEdit',9,2,1),
  (610,600,'删除字段','admin','cms','cms_fieldDel',10,2,1),
  (611,600,'字段组列表','admin','cms','cms_fieldgroupList',11,2,1),
  (612,600,'查看字段组','admin','cms','cms_fieldgroupInfo',12,2,1),
  (613,600,'添加字段组','admin','cms','cms_fieldgroupAdd',13,2,1),
  (614,600,'编辑字段组','admin','cms','cms_fieldgroupEdit',14,2,1),
  (615,600,'删除字段组','admin','cms','cms_fieldgroupDel',15,2,1);

insert into sys_menu(id,fatherid,name,adress,levelcount,sort) values
  (600,0,'CMS内容','',0,60),
  (601,600,'内容管理','/admin/cms/cms_contentList',1,1),
  (602,600,'自定义字段','/admin/cms/cms_fieldList',1,2),
  (603,600,'字段组','/admin/cms/cms_fieldgroupList',1,3);

-- Issue #13 (cms): the Api's private messages, bank accounts, shipping addresses, news favourites, reading history and
-- news activity; a member to sign in as (apimember / Member123, balance 100).
create table if not exists user_msg (
  id INTEGER primary key,
  createtime DATETIME not null default '1970-01-01 00:00:00',
  title TEXT not null default '',
  contents TEXT not null default '',
  sendtype INT not null default 0,
  sendstate INT not null default 0,
  senduid BIGINT not null default 0,
  sendisdel INT not null default 0,
  replyid BIGINT not null default 0,
  receivetype INT not null default 0,
  receiveadress TEXT not null default '',
  receiveuid BIGINT not null default 0,
  receivetime DATETIME not null default '1970-01-01 00:00:00',
  receiveisread INT not null default 0,
  receivereadtime DATETIME not null default '1970-01-01 00:00:00',
  receiveisdel INT not null default 0
);

create table if not exists user_bank (
  id INTEGER primary key,
  bankid INT not null default 0,
  uid BIGINT not null default 0,
  type INT not null default 0,
  username TEXT not null default '',
  bankname TEXT not null default '',
  bankdotname TEXT not null default '',
  bankcode TEXT not null default '',
  countyid INT not null default 0,
  isdefault INT not null default 0,
  description TEXT not null default '',
  sort INT not null default 0,
  createtime DATETIME not null default '1970-01-01 00:00:00',
  mobile TEXT not null default ''
);

create table if not exists user_shipaddresses (
  id INTEGER primary key,
  uid BIGINT not null default 0,
  regionid INT not null default 0,
  isdefault INT not null default 0,
  alias TEXT not null default '',
  consignee TEXT not null default '',
  mobile TEXT not null default '',
  phone TEXT not null default '',
  email TEXT not null default '',
  zipcode TEXT not null default '',
  address TEXT not null default ''
);

create table if not exists site_newsfavorite (
  id INTEGER primary key,
  createTime DATETIME not null default '1970-01-01 00:00:00',
  new_id BIGINT not null default 0,
  user_id BIGINT not null default 0
);

create table if not exists site_newsbrowse (
  id INTEGER primary key,
  uid BIGINT not null default 0,
  newsid BIGINT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  count INT not null default 0
);

create table if not exists site_newsactivity (
  id INTEGER primary key,
  uid BIGINT not null default 0,
  newsid BIGINT not null default 0,
  type INT not null default 0,
  ip TEXT not null default '',
  createtime DATETIME not null default '1970-01-01 00:00:00'
);

insert into sys_users(uid,username,email,mobile,password,userrid,admingid,nickname,salt,money) values
  (600,'apimember','apimember@example.com','13900000600','adff8cbe8351a730e5d18b7bae48da22',3,0,'接口会员','m6n0s1',100);
insert into sys_userdetails(uid,registertime,realname) values (600,'2026-01-01 00:00:00','接口会员');
-- Issues #5 and #6: admin basic data (positions, professionals, industries, dictionary, units, unit conversions),
-- member verification, withdrawals and the balance log; their admin actions and menus (ids 200-299).

create table if not exists basic_position (
  id INTEGER primary key,
  sn TEXT not null default '',
  title TEXT not null default '',
  subtitle TEXT not null default '',
  createtime DATETIME not null default '1970-01-01 00:00:00',
  sort INT not null default 0,
  adduid BIGINT not null default 0
);

create table if not exists basic_professional (
  id INTEGER primary key,
  sn TEXT not null default '',
  title TEXT not null default '',
  subtitle TEXT not null default '',
  createtime DATETIME not null default '1970-01-01 00:00:00',
  sort INT not null default 0,
  adduid BIGINT not null default 0
);

create table if not exists basic_industry (
  id INTEGER primary key,
  fatherid BIGINT not null default 0,
  sn TEXT not null default '',
  title TEXT not null default '',
  subtitle TEXT not null default '',
  listimg TEXT not null default '',
  adduid BIGINT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  sort INT not null default 0
);

create table if not exists basic_dictionary (
  id INTEGER primary key,
  name TEXT not null default '',
  describes TEXT not null default '',
  belongid BIGINT not null default 0,
  labelname TEXT not null default '',
  labelvalue TEXT not null default '',
  labelicon TEXT not null default '',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists basic_unit (
  id INTEGER primary key,
  name TEXT not null default '',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists basic_unittransform (
  id INTEGER primary key,
  unitid BIGINT not null default 0,
  tounitid BIGINT not null default 0,
  multiple DECIMAL not null default 0,
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists user_authen (
  id INTEGER primary key,
  user_id BIGINT not null default 0,
  authentype INT not null default 0,
  requesttime DATETIME not null default '1970-01-01 00:00:00',
  state INT not null default 0,
  requesttimes INT not null default 0,
  audittime DATETIME not null default '1970-01-01 00:00:00',
  audituid BIGINT not null default 0,
  auditexplan TEXT not null default ''
);

create table if not exists user_authself (
  id INTEGER primary key,
  authen_id BIGINT not null default 0,
  user_id BIGINT not null default 0,
  ischeck INT not null default 0,
  avatar TEXT not null default '',
  realname TEXT not null default '',
  sex INT not null default 0,
  nation TEXT not null default '',
  culturename INT not null default 0,
  birthday DATETIME not null default '1970-01-01 00:00:00',
  idcard TEXT not null default '',
  idcardpath TEXT not null default '',
  idcardbyhand TEXT not null default '',
  homecounty_id INT not null default 0,
  homeaddress TEXT not null default '',
  nowcounty_id INT not null default 0,
  nowaddress TEXT not null default '',
  bio TEXT not null default ''
);

create table if not exists user_authcompany (
  authen_id DECIMAL primary key,
  name TEXT not null default '',
  user_id BIGINT not null default 0,
  regtime DATETIME not null default '1970-01-01 00:00:00',
  ischeck INT not null default 0,
  logo TEXT not null default '',
  enterprisename TEXT not null default '',
  tell TEXT not null default '',
  adress TEXT not null default '',
  licensenumber TEXT not null default '',
  licensephoto TEXT not null default '',
  fax TEXT not null default '',
  legalperson TEXT not null default '',
  legalpersonphone TEXT not null default '',
  introduce TEXT not null default '',
  pointx DECIMAL not null default 0,
  pointy DECIMAL not null default 0,
  sort INT not null default 0,
  county_id INT not null default 0,
  mail TEXT not null default '',
  service TEXT not null default '',
  contacttxt TEXT not null default ''
);

create table if not exists user_withdraw (
  id INTEGER primary key,
  uid BIGINT not null default 0,
  type INT not null default 0,
  companyname TEXT not null default '',
  outletsname TEXT not null default '',
  username TEXT not null default '',
  mobile TEXT not null default '',
  cardnumber TEXT not null default '',
  applytime DATETIME not null default '1970-01-01 00:00:00',
  state INT not null default 0,
  transfertype INT not null default 0,
  transfercode TEXT not null default '',
  transfertime DATETIME not null default '1970-01-01 00:00:00',
  transferimg TEXT not null default '',
  remark TEXT not null default '',
  sort INT not null default 0,
  money DECIMAL not null default 0,
  isinvalid INT not null default 0,
  userbankid BIGINT not null default 0
);

create table if not exists sys_users_balancelog (
  id INTEGER primary key,
  uid BIGINT not null default 0,
  money DECIMAL not null default 0,
  balance DECIMAL not null default 0,
  changetype INT not null default 0,
  logtype INT not null default 0,
  remark TEXT not null default '',
  ip TEXT not null default '',
  modulecode INT not null default 0,
  platformcode INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00'
);

insert into sys_adminactions(adminaid,parentid,title,area,controller,action,displayorder,grade,type) values
  (200,0,'基础资料','','','',20,1,0),
  (240,0,'会员管理','','','',21,1,0),
  (201,200,'职位列表','admin','basic','basic_positionList',1,2,1),
  (202,200,'职位添加','admin','basic','basic_positionAdd',2,2,1),
  (203,200,'职位编辑','admin','basic','basic_positionEdit',3,2,1),
  (204,200,'职位详情','admin','basic','basic_positionInfo',4,2,1),
  (205,200,'职位删除','admin','basic','basic_positionDel',5,2,1),
  (206,200,'专业列表','admin','basic','basic_professionalList',6,2,1),
  (207,200,'专业添加','admin','basic','basic_professionalAdd',7,2,1),
  (208,200,'专业编辑','admin','basic','basic_professionalEdit',8,2,1),
  (209,200,'专业详情','admin','basic','basic_professionalInfo',9,2,1),
  (210,200,'专业删除','admin','basic','basic_professionalDel',10,2,1),
  (211,200,'行业分类列表','admin','basic','basic_industryList',11,2,1),
  (212,200,'行业分类添加','admin','basic','basic_industryAdd',12,2,1),
  (213,200,'行业分类编辑','admin','basic','basic_industryEdit',13,2,1),
  (214,200,'行业分类删除','admin','basic','basic_industryDel',14,2,1),
  (215,200,'数据字典列表','admin','basic','basic_dictionaryList',15,2,1),
  (216,200,'数据字典添加','admin','basic','basic_dictionaryAdd',16,2,1),
  (217,200,'数据字典编辑','admin','basic','basic_dictionaryEdit',17,2,1),
  (218,200,'数据字典详情','admin','basic','basic_dictionaryInfo',18,2,1),
  (219,200,'数据字典删除','admin','basic','basic_dictionaryDel',19,2,1),
  (220,200,'单位列表','admin','basic','basic_unitList',20,2,1),
  (221,200,'单位添加','admin','basic','basic_unitAdd',21,2,1),
  (222,200,'单位编辑','admin','basic','basic_unitEdit',22,2,1),
  (223,200,'单位详情','admin','basic','basic_unitInfo',23,2,1),
  (224,200,'单位删除','admin','basic','basic_unitDel',24,2,1),
  (225,200,'单位换算列表','admin','basic','basic_unittransformList',25,2,1),
  (226,200,'单位换算添加','admin','basic','basic_unittransformAdd',26,2,1),
  (227,200,'单位换算编辑','admin','basic','basic_unittransformEdit',27,2,1),
  (228,200,'单位换算详情','admin','basic','basic_unittransformInfo',28,2,1),
  (229,200,'单位换算删除','admin','basic','basic_unittransformDel',29,2,1),
  (241,240,'认证审核列表','admin','user','user_authenList',1,2,1),
  (242,240,'认证审核详情','admin','user','user_authenInfo',2,2,1),
  (243,240,'认证审核操作','admin','user','user_authen',3,2,1),
  (244,240,'会员提现列表','admin','user','user_withdrawList',4,2,1),
  (245,240,'会员提现添加','admin','user','user_withdrawAdd',5,2,1),
  (246,240,'会员提现编辑','admin','user','user_withdrawEdit',6,2,1),
  (247,240,'会员提现删除','admin','user','user_withdrawDel',7,2,1),
  (248,240,'会员提现作废','admin','user','user_withdrawInvalid',8,2,1),
  (249,240,'会员提现作废订单','admin','user','UserWithdrawToVoid',9,2,1),
  (250,240,'企业认证列表','admin','user','user_authcompanyList',10,2,1),
  (251,240,'企业认证添加','admin','user','user_authcompanyAdd',11,2,1),
  (252,240,'企业认证编辑','admin','user','user_authcompanyEdit',12,2,1),
  (253,240,'企业认证删除','admin','user','user_authcompanyDel',13,2,1),
  (254,240,'个人认证列表','admin','user','user_authselfList',14,2,1),
  (255,240,'个人认证查看','admin','user','user_authselfEdit',15,2,1),
  (256,240,'个人认证删除','admin','user','user_authselfDel',16,2,1);

insert into sys_menu(id,fatherid,name,adress,levelcount,sort) values
  (200,0,'基础资料','',0,20),
  (201,200,'职位管理','/admin/basic/basic_positionList',1,1),
  (202,200,'专业管理','/admin/basic/basic_professionalList',1,2),
  (203,200,'行业分类管理','/admin/basic/basic_industryList',1,3),
  (204,200,'数据字典管理','/admin/basic/basic_dictionaryList',1,4),
  (205,200,'单位管理','/admin/basic/basic_unitList',1,5),
  (206,200,'单位换算管理','/admin/basic/basic_unittransformList',1,6),
  (210,0,'会员管理','',0,21),
  (211,210,'认证审核','/admin/user/user_authenList',1,1),
  (212,210,'会员提现','/admin/user/user_withdrawList',1,2),
  (213,210,'企业认证','/admin/user/user_authcompanyList',1,3),
  (214,210,'个人认证','/admin/user/user_authselfList',1,4);
