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

-- Issue #4 (authority): companies, departments, positions, the organisation tree, users on it, admin roles;
-- the admin actions and menus of the Authority pages (ids 100-199).
create table if not exists sys_company (
  id INTEGER primary key,
  csn TEXT not null default '',
  name TEXT not null default '',
  shortname TEXT not null default '',
  regtime DATETIME not null default '1970-01-01 00:00:00',
  logo TEXT not null default '',
  tell TEXT not null default '',
  fax TEXT not null default '',
  adress TEXT not null default '',
  legalperson TEXT not null default '',
  legalpersonphone TEXT not null default '',
  introduce TEXT not null default '',
  pointx TEXT not null default '',
  pointy TEXT not null default '',
  province_id INT not null default 0,
  county_id INT not null default 0,
  mail TEXT not null default '',
  uid BIGINT not null default 0,
  licensecode TEXT not null default '',
  licenseimg TEXT not null default '',
  taxnumber TEXT not null default '',
  companynature INT not null default 0,
  peoplecount INT not null default 0,
  issystem INT not null default 0,
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists sys_companydepartment (
  id INTEGER primary key,
  companyid BIGINT not null default 0,
  sn TEXT not null default '',
  name TEXT not null default '',
  shortintroduce TEXT not null default '',
  introduces TEXT not null default '',
  listimg TEXT not null default '',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists sys_companyposition (
  id INTEGER primary key,
  sn TEXT not null default '',
  name TEXT not null default '',
  subtitle TEXT not null default '',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists sys_companyorganize (
  id INTEGER primary key,
  type INT not null default 0,
  organizationid BIGINT not null default 0,
  fatherid BIGINT not null default 0,
  companyid BIGINT not null default 0,
  title TEXT not null default '',
  cover TEXT not null default '',
  introduce TEXT not null default '',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists sys_userorganize (
  id INTEGER primary key,
  organizeid BIGINT not null default 0,
  uid BIGINT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists sys_adminrole (
  id INTEGER primary key,
  groupid BIGINT not null default 0,
  name TEXT not null default '',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

insert into sys_adminactions(adminaid,parentid,title,area,controller,action,displayorder,grade,type) values
  (100,0,'权限管理','','','',100,1,0),
  (101,100,'个人信息','','','',1,2,0),
  (102,100,'组织机构','','','',2,2,0),
  (103,100,'管理员','','','',3,2,0),
  (104,100,'角色与权限','','','',4,2,0),
  (105,100,'会员','','','',5,2,0),
  (106,101,'个人信息','admin','authority','admineditmyinfo',1,3,1),
  (107,101,'修改个人密码','admin','authority','admineditmypass',2,3,1),
  (108,102,'单位列表','admin','authority','sys_companylist',1,3,1),
  (109,102,'单位添加','admin','authority','sys_companyadd',2,3,1),
  (110,102,'单位编辑','admin','authority','sys_companyedit',3,3,1),
  (111,102,'单位详情','admin','authority','sys_companyinfo',4,3,1),
  (112,102,'单位删除','admin','authority','sys_companydel',5,3,1),
  (113,102,'部门列表','admin','authority','sys_companydepartmentlist',6,3,1),
  (114,102,'部门添加','admin','authority','sys_companydepartmentadd',7,3,1),
  (115,102,'部门编辑','admin','authority','sys_companydepartmentedit',8,3,1),
  (116,102,'部门详情','admin','authority','sys_companydepartmentinfo',9,3,1),
  (117,102,'部门删除','admin','authority','sys_companydepartmentdel',10,3,1),
  (118,102,'岗位列表','admin','authority','sys_companypositionlist',11,3,1),
  (119,102,'岗位添加','admin','authority','sys_companypositionadd',12,3,1),
  (120,102,'岗位编辑','admin','authority','sys_companypositionedit',13,3,1),
  (121,102,'岗位详情','admin','authority','sys_companypositioninfo',14,3,1),
  (122,102,'岗位删除','admin','authority','sys_companypositiondel',15,3,1),
  (123,102,'组织列表','admin','authority','sys_companyorganizelist',16,3,1),
  (124,102,'组织添加','admin','authority','sys_companyorganizeadd',17,3,1),
  (125,102,'组织编辑','admin','authority','sys_companyorganizeedit',18,3,1),
  (126,102,'组织详情','admin','authority','sys_companyorganizeinfo',19,3,1),
  (127,102,'组织删除','admin','authority','sys_companyorganizedel',20,3,1),
  (128,103,'管理员列表','admin','authority','sys_adminuserslist',1,3,1),
  (129,103,'管理员添加','admin','authority','sys_adminusersadd',2,3,1),
  (130,103,'管理员编辑','admin','authority','sys_adminusersedit',3,3,1),
  (131,103,'管理员详情','admin','authority','sys_adminusersinfo',4,3,1),
  (132,103,'管理员删除','admin','authority','sys_adminusersdel',5,3,1),
  (133,103,'管理员权限','admin','authority','sys_adminuserseditaction',6,3,1),
  (134,103,'管理员密码','admin','authority','sys_adminuserseditpass',7,3,1),
  (135,103,'人员组织列表','admin','authority','sys_userorganizelist',8,3,1),
  (136,103,'人员组织添加','admin','authority','sys_userorganizeadd',9,3,1),
  (137,103,'人员组织编辑','admin','authority','sys_userorganizeedit',10,3,1),
  (138,103,'人员组织详情','admin','authority','sys_userorganizeinfo',11,3,1),
  (139,103,'人员组织删除','admin','authority','sys_userorganizedel',12,3,1),
  (140,103,'角色成员列表','admin','authority','sys_adminroleuserlist',13,3,1),
  (141,103,'角色成员添加','admin','authority','sys_adminroleuseradd',14,3,1),
  (142,103,'角色成员编辑','admin','authority','sys_adminroleuseredit',15,3,1),
  (143,103,'角色成员详情','admin','authority','sys_adminroleuserinfo',16,3,1),
  (144,103,'角色成员删除','admin','authority','sys_adminroleuserdel',17,3,1),
  (145,104,'角色列表','admin','authority','sys_adminrolelist',1,3,1),
  (146,104,'角色添加','admin','authority','sys_adminroleadd',2,3,1),
  (147,104,'角色编辑','admin','authority','sys_adminroleedit',3,3,1),
  (148,104,'角色详情','admin','authority','sys_adminroleinfo',4,3,1),
  (149,104,'角色删除','admin','authority','sys_adminroledel',5,3,1),
  (150,104,'管理员组列表','admin','authority','sys_admingroupslist',6,3,1),
  (151,104,'管理员组添加','admin','authority','sys_admingroupsadd',7,3,1),
  (152,104,'管理员组编辑','admin','authority','sys_admingroupsedit',8,3,1),
  (153,104,'管理员组删除','admin','authority','sys_admingroupsdel',9,3,1),
  (154,104,'管理员组更新菜单','admin','authority','sys_admingroupsupdatemenu',10,3,1),
  (155,104,'动作列表','admin','authority','sys_adminactionslist',11,3,1),
  (156,104,'动作添加','admin','authority','sys_adminactionsadd',12,3,1),
  (157,104,'动作编辑','admin','authority','sys_adminactionsedit',13,3,1),
  (158,104,'动作删除','admin','authority','sys_adminactionsdel',14,3,1),
  (159,104,'菜单列表','admin','authority','sys_menulist',15,3,1),
  (160,104,'菜单添加','admin','authority','sys_menuadd',16,3,1),
  (161,104,'菜单编辑','admin','authority','sys_menuedit',17,3,1),
  (162,104,'菜单删除','admin','authority','sys_menudel',18,3,1),
  (163,104,'操作日志列表','admin','authority','sys_adminoperatelogslist',19,3,1),
  (164,104,'操作日志删除','admin','authority','sys_adminoperatelogsdel',20,3,1),
  (165,105,'会员列表','admin','authority','sys_userslist',1,3,1),
  (166,105,'会员添加','admin','authority','sys_usersadd',2,3,1),
  (167,105,'会员编辑','admin','authority','sys_usersedit',3,3,1),
  (168,105,'会员详情','admin','authority','sys_usersinfo',4,3,1),
  (169,105,'会员删除','admin','authority','sys_usersdel',5,3,1),
  (170,105,'会员等级列表','admin','authority','sys_userrankslist',6,3,1),
  (171,105,'会员等级添加','admin','authority','sys_userranksadd',7,3,1),
  (172,105,'会员等级编辑','admin','authority','sys_userranksedit',8,3,1),
  (173,105,'会员等级详情','admin','authority','sys_userranksinfo',9,3,1),
  (174,105,'会员等级删除','admin','authority','sys_userranksdel',10,3,1);

insert into sys_menu(id,fatherid,name,adress,levelcount,sort) values
  (100,0,'权限管理','',0,100),
  (101,100,'个人信息','/admin/authority/adminEditMyInfo',1,1),
  (102,100,'修改密码','/admin/authority/adminEditMyPass',1,2),
  (103,100,'单位管理','/admin/authority/sys_companyList',1,3),
  (104,100,'部门管理','/admin/authority/sys_companydepartmentList',1,4),
  (105,100,'岗位管理','/admin/authority/sys_companypositionList',1,5),
  (106,100,'组织架构','/admin/authority/sys_companyorganizeList',1,6),
  (107,100,'管理员','/admin/authority/sys_adminusersList',1,7),
  (108,100,'人员组织','/admin/authority/sys_userorganizeList',1,8),
  (109,100,'角色成员','/admin/authority/sys_adminroleuserList',1,9),
  (110,100,'角色管理','/admin/authority/sys_adminroleList',1,10),
  (111,100,'管理员组','/admin/authority/sys_admingroupsList',1,11),
  (112,100,'动作管理','/admin/authority/sys_adminactionsList',1,12),
  (113,100,'菜单管理','/admin/authority/sys_menuList',1,13),
  (114,100,'操作日志','/admin/authority/sys_adminoperatelogsList',1,14),
  (115,0,'会员管理','',0,101),
  (116,115,'会员列表','/admin/authority/sys_usersList',1,1),
  (117,115,'会员等级','/admin/authority/sys_userranksList',1,2);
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
-- Issue #10 (admin System): API log, app versions, groupings, villages, banned IPs, page-view stats; menu and actions 500-599.
create table if not exists sys_apilog (
  id INTEGER primary key,
  createtime DATETIME not null default '1970-01-01 00:00:00',
  remark TEXT not null default '',
  ip TEXT not null default ''
);

create table if not exists sys_appversion (
  id INTEGER primary key,
  appType INT not null default 0,
  versionCode TEXT not null default '',
  isMustUp INT not null default 0,
  path TEXT not null default '',
  title TEXT not null default '',
  updateLog TEXT not null default '',
  createtime DATETIME not null default '1970-01-01 00:00:00',
  releasetime DATETIME not null default '1970-01-01 00:00:00'
);

create table if not exists sys_grouping (
  id INTEGER primary key,
  name TEXT not null default '',
  subtitle TEXT not null default '',
  remark TEXT not null default '',
  listimg TEXT not null default '',
  fatherid INT not null default 0,
  islock INT not null default 0,
  sort INT not null default 0,
  createtime DATETIME not null default '1970-01-01 00:00:00',
  istop INT not null default 0,
  isshow INT not null default 0,
  ishot INT not null default 0
);

create table if not exists sys_village (
  id INTEGER primary key,
  countyid INT not null default 0,
  streetid INT not null default 0,
  name TEXT not null default '',
  coordinatex TEXT not null default '',
  coordinatey TEXT not null default '',
  familycount INT not null default 0,
  peoplecount INT not null default 0,
  housecount INT not null default 0,
  housesetcount INT not null default 0,
  houseprice DECIMAL not null default 0,
  carplacecount INT not null default 0,
  carcount INT not null default 0,
  introduce TEXT not null default '',
  supporting TEXT not null default '',
  imgs TEXT not null default '',
  propertycosts INT not null default 0,
  volumerate INT not null default 0,
  area INT not null default 0,
  greening INT not null default 0,
  checkintime DATETIME not null default '1970-01-01 00:00:00',
  createtime DATETIME not null default '1970-01-01 00:00:00',
  goodreviewcount INT not null default 0,
  badreviewcount INT not null default 0,
  sort INT not null default 0,
  adress TEXT not null default '',
  iconpath TEXT not null default ''
);

create table if not exists sys_bannedips (
  id INTEGER primary key,
  IP TEXT not null default '',
  LiftBanTime DATETIME not null default '1970-01-01 00:00:00'
);

create table if not exists sys_pvstats (
  id INTEGER primary key,
  time DATETIME not null default '1970-01-01 00:00:00',
  browser TEXT not null default '',
  os TEXT not null default '',
  regionid INT not null default 0
);

insert into sys_adminactions(adminaid,parentid,title,area,controller,action,displayorder,grade,type) values
  (500,0,'系统管理','','','',10,1,0),
  (501,500,'接口日志列表','admin','system','sys_apiloglist',1,2,1),
  (502,500,'编辑接口日志','admin','system','sys_apilogedit',2,2,1),
  (503,500,'删除接口日志','admin','system','sys_apilogdel',3,2,1),
  (504,500,'App版本列表','admin','system','sys_appversionlist',4,2,1),
  (505,500,'添加App版本','admin','system','sys_appversionadd',5,2,1),
  (506,500,'编辑App版本','admin','system','sys_appversionedit',6,2,1),
  (507,500,'删除App版本','admin','system','sys_appversiondel',7,2,1),
  (508,500,'分类组织列表','admin','system','sys_groupinglist',8,2,1),
  (509,500,'添加分类组织','admin','system','sys_groupingadd',9,2,1),
  (510,500,'编辑分类组织','admin','system','sys_groupingedit',10,2,1),
  (511,500,'删除分类组织','admin','system','sys_groupingdel',11,2,1),
  (512,500,'小区列表','admin','system','sys_villagelist',12,2,1),
  (513,500,'添加小区','admin','system','sys_villageadd',13,2,1),
  (514,500,'编辑小区','admin','system','sys_villageedit',14,2,1),
  (515,500,'删除小区','admin','system','sys_villagedel',15,2,1),
  (516,500,'禁止IP列表','admin','system','sys_bannedipslist',16,2,1),
  (517,500,'添加禁止IP','admin','system','sys_bannedipsadd',17,2,1),
  (518,500,'编辑禁止IP','admin','system','sys_bannedipsedit',18,2,1),
  (519,500,'删除禁止IP','admin','system','sys_bannedipsdel',19,2,1),
  (520,500,'站点设置','admin','system','siteconfig',20,2,1),
  (521,500,'商城设置','admin','system','systemconfig',21,2,1),
  (522,500,'主题设置','admin','system','themeconfig',22,2,1),
  (523,500,'设置默认主题','admin','system','themedefaultconfig',23,2,1),
  (524,500,'短信设置','admin','system','smsconfig',24,2,1),
  (525,500,'邮箱设置','admin','system','emailconfig',25,2,1),
  (526,500,'访问控制','admin','system','accessconfig',26,2,1),
  (527,500,'账号设置','admin','system','accountconfig',27,2,1),
  (528,500,'性能设置','admin','system','performanceconfig',28,2,1),
  (529,500,'上传设置','admin','system','uploadconfig',29,2,1),
  (530,500,'清除缓存','admin','system','clearcache',30,2,1),
  (531,500,'数据管理','admin','system','systemdatamanage',31,2,1),
  (532,500,'运行SQL语句','admin','system','systemrunsql',32,2,1),
  (533,500,'系统事件列表','admin','system','systemeventlist',33,2,1),
  (534,500,'添加系统事件','admin','system','systemeventadd',34,2,1),
  (535,500,'编辑系统事件','admin','system','systemeventedit',35,2,1),
  (536,500,'执行系统事件','admin','system','systemeventexecute',36,2,1),
  (537,500,'在线用户','admin','system','onlineuserlist',37,2,1),
  (538,500,'访问趋势','admin','system','onlineusertrend',38,2,1),
  (539,500,'客户端分析','admin','system','clientstat',39,2,1),
  (540,500,'来访区域分析','admin','system','regionstat',40,2,1),
  (541,500,'登录失败列表','admin','system','sys_loginfaillist',41,2,1),
  (542,500,'查看登录失败','admin','system','sys_loginfailinfo',42,2,1),
  (543,500,'删除登录失败','admin','system','sys_loginfaildel',43,2,1);

insert into sys_menu(id,fatherid,name,adress,levelcount,sort) values
  (500,0,'系统设置','',0,10),
  (501,500,'站点设置','/admin/system/siteconfig',1,1),
  (502,500,'商城设置','/admin/system/systemconfig',1,2),
  (503,500,'主题设置','/admin/system/themeconfig',1,3),
  (504,500,'短信设置','/admin/system/smsconfig',1,4),
  (505,500,'邮箱设置','/admin/system/emailconfig',1,5),
  (506,500,'访问控制','/admin/system/accessconfig',1,6),
  (507,500,'账号设置','/admin/system/accountconfig',1,7),
  (508,500,'性能设置','/admin/system/performanceconfig',1,8),
  (509,500,'上传设置','/admin/system/uploadconfig',1,9),
  (510,500,'系统事件','/admin/system/systemeventlist',1,10),
  (511,500,'清除缓存','/admin/system/clearcache',1,11),
  (512,500,'数据管理','/admin/system/systemdatamanage',1,12),
  (520,0,'系统数据','',0,11),
  (521,520,'接口日志','/admin/system/sys_apiloglist',1,21),
  (522,520,'App版本','/admin/system/sys_appversionlist',1,22),
  (523,520,'分类组织','/admin/system/sys_groupinglist',1,23),
  (524,520,'小区','/admin/system/sys_villagelist',1,24),
  (525,520,'禁止IP','/admin/system/sys_bannedipslist',1,25),
  (526,520,'在线用户','/admin/system/onlineuserlist',1,26),
  (527,520,'访问趋势','/admin/system/onlineusertrend',1,27),
  (528,520,'客户端分析','/admin/system/clientstat',1,28),
  (529,520,'来访区域分析','/admin/system/regionstat',1,29),
  (530,520,'登录失败','/admin/system/sys_loginfaillist',1,30);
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
  seodes TEXT not null default '',
  followcount INT not null default 0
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

-- Issue #13 (cms): the Api's private messages, bank accounts, shipping addresses, news favourites, reading history and
-- news activity; members to sign in as (apimember / Member123, balance 100; apimember2 / Member123), two shown
-- articles and an advert (after the site tables).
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

insert into sys_users(uid,username,email,mobile,password,userrid,admingid,nickname,salt,money) values
  (601,'apimember2','apimember2@example.com','13900000601','adff8cbe8351a730e5d18b7bae48da22',3,0,'接口会员二','m6n0s1',0);
insert into sys_userdetails(uid,registertime,realname) values (601,'2026-01-01 00:00:00','接口会员二');
insert into site_news(NewsId,NewsTypeId,IsShow,AddTime,Title,Body) values
  (600,0,1,'2026-01-02 08:00:00','接口测试新闻','正文'),
  (601,0,1,'2026-01-03 08:00:00','接口测试新闻二','正文');
insert into site_advertpositions(adposid,displayorder,title) values (600,1,'接口广告位');
insert into site_adverts(adid,adposid,state,starttime,endtime,displayorder,title,url) values
  (600,600,0,'2026-01-01 00:00:00','2099-12-31 00:00:00',1,'接口广告','/');
-- Issue 7 (Admin School): schools, classes, courses, chapters, sections, materials, comments, learn records,
-- preferences, course students, students, study lines, study-line courses, teachers; their menu and admin actions.
create table if not exists school (
  id INTEGER primary key,
  sn TEXT not null default '',
  name TEXT not null default '',
  simplename TEXT not null default '',
  type INT not null default 0,
  adress TEXT not null default '',
  contactperson TEXT not null default '',
  tell TEXT not null default '',
  des TEXT not null default '',
  uid BIGINT not null default 0,
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_class (
  id INTEGER primary key,
  schoolid BIGINT not null default 0,
  sn TEXT not null default '',
  name TEXT not null default '',
  introduce TEXT not null default '',
  cover TEXT not null default '',
  des TEXT not null default '',
  type INT not null default 0,
  limitcount INT not null default 0,
  betime DATETIME not null default '1970-01-01 00:00:00',
  endtime DATETIME not null default '1970-01-01 00:00:00',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_course (
  id INTEGER primary key,
  schoolid BIGINT not null default 0,
  sn TEXT not null default '',
  name TEXT not null default '',
  difficulty INT not null default 0,
  types TEXT not null default '',
  author TEXT not null default '',
  cover TEXT not null default '',
  functions TEXT not null default '',
  industrys TEXT not null default '',
  publishuid BIGINT not null default 0,
  des TEXT not null default '',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_coursechapter (
  id INTEGER primary key,
  courseid BIGINT not null default 0,
  name TEXT not null default '',
  cover TEXT not null default '',
  contents TEXT not null default '',
  author TEXT not null default '',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_coursesection (
  id INTEGER primary key,
  courseid BIGINT not null default 0,
  chapterid BIGINT not null default 0,
  name TEXT not null default '',
  cover TEXT not null default '',
  videotitle TEXT not null default '',
  videourl TEXT not null default '',
  liveid BIGINT not null default 0,
  contents TEXT not null default '',
  author TEXT not null default '',
  publishuid BIGINT not null default 0,
  viewtimes INT not null default 0,
  liketimes INT not null default 0,
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_coursematerial (
  id INTEGER primary key,
  courseid BIGINT not null default 0,
  sectionid BIGINT not null default 0,
  sn TEXT not null default '',
  name TEXT not null default '',
  type INT not null default 0,
  path TEXT not null default '',
  des TEXT not null default '',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_coursecomment (
  id INTEGER primary key,
  courseid BIGINT not null default 0,
  chapterid BIGINT not null default 0,
  commentuid BIGINT not null default 0,
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0,
  contents TEXT not null default ''
);

create table if not exists school_courselearnrecord (
  id INTEGER primary key,
  courseid BIGINT not null default 0,
  chapterid BIGINT not null default 0,
  uid BIGINT not null default 0,
  isview INT not null default 0,
  videolength INT not null default 0,
  downloadtimes INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_coursepreference (
  id INTEGER primary key,
  courseid BIGINT not null default 0,
  chapterid BIGINT not null default 0,
  simplename TEXT not null default '',
  type INT not null default 0,
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_coursestudent (
  id INTEGER primary key,
  courseid BIGINT not null default 0,
  chapterid BIGINT not null default 0,
  studentid BIGINT not null default 0,
  uid BIGINT not null default 0,
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_student (
  id INTEGER primary key,
  schoolid BIGINT not null default 0,
  sn TEXT not null default '',
  name TEXT not null default '',
  mobile TEXT not null default '',
  cover TEXT not null default '',
  des TEXT not null default '',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_studyline (
  id INTEGER primary key,
  schoolid BIGINT not null default 0,
  name TEXT not null default '',
  cover TEXT not null default '',
  author TEXT not null default '',
  des TEXT not null default '',
  publishuid BIGINT not null default 0,
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_studylinecourse (
  id INTEGER primary key,
  studylineid BIGINT not null default 0,
  courseid BIGINT not null default 0,
  name TEXT not null default '',
  cover TEXT not null default '',
  des TEXT not null default '',
  publishuid BIGINT not null default 0,
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

create table if not exists school_teacher (
  id INTEGER primary key,
  schoolid BIGINT not null default 0,
  sn TEXT not null default '',
  name TEXT not null default '',
  mobile TEXT not null default '',
  cover TEXT not null default '',
  des TEXT not null default '',
  sort INT not null default 0,
  addtime DATETIME not null default '1970-01-01 00:00:00',
  adduid BIGINT not null default 0
);

insert into sys_menu(id,fatherid,name,adress,levelcount,sort) values
  (300,0,'学校管理','',0,30),
  (301,300,'学校','/admin/school/schoolList',1,1),
  (302,300,'班级','/admin/school/school_classList',1,2),
  (303,300,'课程','/admin/school/school_courseList',1,3),
  (304,300,'章节','/admin/school/school_coursechapterList',1,4),
  (305,300,'小节','/admin/school/school_coursesectionList',1,5),
  (306,300,'课件','/admin/school/school_coursematerialList',1,6),
  (307,300,'课堂讨论','/admin/school/school_coursecommentList',1,7),
  (308,300,'学习记录','/admin/school/school_courselearnrecordList',1,8),
  (309,300,'课程偏好','/admin/school/school_coursepreferenceList',1,9),
  (310,300,'课程学员','/admin/school/school_coursestudentList',1,10),
  (311,300,'学员','/admin/school/school_studentList',1,11),
  (312,300,'学习路线','/admin/school/school_studylineList',1,12),
  (313,300,'路线课程','/admin/school/school_studylinecourseList',1,13),
  (314,300,'讲师','/admin/school/school_teacherList',1,14);

insert into sys_adminactions(adminaid,parentid,title,area,controller,action,displayorder,grade,type) values
  (300,0,'学校管理','','','',30,1,0),
  (301,300,'学校列表','admin','school','schoolList',1,2,1),
  (302,300,'学校详情','admin','school','schoolInfo',2,2,1),
  (303,300,'学校添加','admin','school','schoolAdd',3,2,1),
  (304,300,'学校编辑','admin','school','schoolEdit',4,2,1),
  (305,300,'学校删除','admin','school','schoolDel',5,2,1),
  (306,300,'班级列表','admin','school','school_classList',6,2,1),
  (307,300,'班级详情','admin','school','school_classInfo',7,2,1),
  (308,300,'班级添加','admin','school','school_classAdd',8,2,1),
  (309,300,'班级编辑','admin','school','school_classEdit',9,2,1),
  (310,300,'班级删除','admin','school','school_classDel',10,2,1),
  (311,300,'课程列表','admin','school','school_courseList',11,2,1),
  (312,300,'课程详情','admin','school','school_courseInfo',12,2,1),
  (313,300,'课程添加','admin','school','school_courseAdd',13,2,1),
  (314,300,'课程编辑','admin','school','school_courseEdit',14,2,1),
  (315,300,'课程删除','admin','school','school_courseDel',15,2,1),
  (316,300,'章节列表','admin','school','school_coursechapterList',16,2,1),
  (317,300,'章节详情','admin','school','school_coursechapterInfo',17,2,1),
  (318,300,'章节添加','admin','school','school_coursechapterAdd',18,2,1),
  (319,300,'章节编辑','admin','school','school_coursechapterEdit',19,2,1),
  (320,300,'章节删除','admin','school','school_coursechapterDel',20,2,1),
  (321,300,'小节列表','admin','school','school_coursesectionList',21,2,1),
  (322,300,'小节详情','admin','school','school_coursesectionInfo',22,2,1),
  (323,300,'小节添加','admin','school','school_coursesectionAdd',23,2,1),
  (324,300,'小节编辑','admin','school','school_coursesectionEdit',24,2,1),
  (325,300,'小节删除','admin','school','school_coursesectionDel',25,2,1),
  (326,300,'课件列表','admin','school','school_coursematerialList',26,2,1),
  (327,300,'课件详情','admin','school','school_coursematerialInfo',27,2,1),
  (328,300,'课件添加','admin','school','school_coursematerialAdd',28,2,1),
  (329,300,'课件编辑','admin','school','school_coursematerialEdit',29,2,1),
  (330,300,'课件删除','admin','school','school_coursematerialDel',30,2,1),
  (331,300,'课堂讨论列表','admin','school','school_coursecommentList',31,2,1),
  (332,300,'课堂讨论详情','admin','school','school_coursecommentInfo',32,2,1),
  (333,300,'课堂讨论添加','admin','school','school_coursecommentAdd',33,2,1),
  (334,300,'课堂讨论编辑','admin','school','school_coursecommentEdit',34,2,1),
  (335,300,'课堂讨论删除','admin','school','school_coursecommentDel',35,2,1),
  (336,300,'学习记录列表','admin','school','school_courselearnrecordList',36,2,1),
  (337,300,'学习记录详情','admin','school','school_courselearnrecordInfo',37,2,1),
  (338,300,'学习记录添加','admin','school','school_courselearnrecordAdd',38,2,1),
  (339,300,'学习记录编辑','admin','school','school_courselearnrecordEdit',39,2,1),
  (340,300,'学习记录删除','admin','school','school_courselearnrecordDel',40,2,1),
  (341,300,'课程偏好列表','admin','school','school_coursepreferenceList',41,2,1),
  (342,300,'课程偏好详情','admin','school','school_coursepreferenceInfo',42,2,1),
  (343,300,'课程偏好添加','admin','school','school_coursepreferenceAdd',43,2,1),
  (344,300,'课程偏好编辑','admin','school','school_coursepreferenceEdit',44,2,1),
  (345,300,'课程偏好删除','admin','school','school_coursepreferenceDel',45,2,1),
  (346,300,'课程学员列表','admin','school','school_coursestudentList',46,2,1),
  (347,300,'课程学员详情','admin','school','school_coursestudentInfo',47,2,1),
  (348,300,'课程学员添加','admin','school','school_coursestudentAdd',48,2,1),
  (349,300,'课程学员编辑','admin','school','school_coursestudentEdit',49,2,1),
  (350,300,'课程学员删除','admin','school','school_coursestudentDel',50,2,1),
  (351,300,'学员列表','admin','school','school_studentList',51,2,1),
  (352,300,'学员详情','admin','school','school_studentInfo',52,2,1),
  (353,300,'学员添加','admin','school','school_studentAdd',53,2,1),
  (354,300,'学员编辑','admin','school','school_studentEdit',54,2,1),
  (355,300,'学员删除','admin','school','school_studentDel',55,2,1),
  (356,300,'学习路线列表','admin','school','school_studylineList',56,2,1),
  (357,300,'学习路线详情','admin','school','school_studylineInfo',57,2,1),
  (358,300,'学习路线添加','admin','school','school_studylineAdd',58,2,1),
  (359,300,'学习路线编辑','admin','school','school_studylineEdit',59,2,1),
  (360,300,'学习路线删除','admin','school','school_studylineDel',60,2,1),
  (361,300,'路线课程列表','admin','school','school_studylinecourseList',61,2,1),
  (362,300,'路线课程详情','admin','school','school_studylinecourseInfo',62,2,1),
  (363,300,'路线课程添加','admin','school','school_studylinecourseAdd',63,2,1),
  (364,300,'路线课程编辑','admin','school','school_studylinecourseEdit',64,2,1),
  (365,300,'路线课程删除','admin','school','school_studylinecourseDel',65,2,1),
  (366,300,'讲师列表','admin','school','school_teacherList',66,2,1),
  (367,300,'讲师详情','admin','school','school_teacherInfo',67,2,1),
  (368,300,'讲师添加','admin','school','school_teacherAdd',68,2,1),
  (369,300,'讲师编辑','admin','school','school_teacherEdit',69,2,1),
  (370,300,'讲师删除','admin','school','school_teacherDel',70,2,1);

-- Issue #14 (api-tool): SMS verification codes.
create table if not exists sys_verificode (
  number BIGINT primary key,
  createtime DATETIME not null default '1970-01-01 00:00:00',
  sendadress TEXT not null default '',
  numbercode TEXT not null default '',
  sendtxt TEXT not null default '',
  issend INT not null default 0,
  sendtime DATETIME not null default '1970-01-01 00:00:00',
  createuid BIGINT not null default 0,
  shadowname TEXT not null default '',
  fromtype INT not null default 0,
  sending INT not null default 0,
  isuse INT not null default 0,
  interfacecode INT not null default 0,
  interfacereturn TEXT not null default '',
  verifitype INT not null default 0,
  ip TEXT not null default '',
  osname TEXT not null default ''
);
