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
  adduid BIGINT not null default 0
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
