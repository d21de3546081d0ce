<?xml version="1.0" encoding="utf-8"?>
<!-- The TestAutomation database. DatabaseManager runs each command once, in order, and records it
     in DatabaseVersion; ***** stands for a single quote. The administrator logs in as admin / admin. -->
<database>
  <entry>
    <command>CREATE TABLE [dbo].[DatabaseVersion] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [version] [nvarchar](50) NULL,
      [command] [nvarchar](max) NULL,
      CONSTRAINT [PK_DatabaseVersion] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.1</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[settings] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [debug] [text] NULL,
      [emailserver] [nvarchar](100) NULL,
      [usesexchange] [bit] NOT NULL,
      [emaillogin] [nvarchar](100) NULL,
      [emailpassword] [nvarchar](100) NULL,
      CONSTRAINT [PK_settings] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.2</version>
  </entry>
  <entry>
    <command>ALTER TABLE [dbo].[settings] ADD CONSTRAINT [DF_settings_usesexchange] DEFAULT ((0)) FOR [usesexchange]</command>
    <version>1.0.3</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[testuser] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [firstname] [nvarchar](50) NULL,
      [lastname] [nvarchar](50) NULL,
      [username] [nvarchar](50) NOT NULL,
      [password] [nvarchar](100) NOT NULL,
      [emailaddress] [nvarchar](100) NULL,
      [isactive] [bit] NOT NULL CONSTRAINT [DF_testuser_isactive] DEFAULT ((1)),
      CONSTRAINT [PK_testuser] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.4</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[privilege] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [name] [nvarchar](50) NOT NULL,
      [isactive] [bit] NOT NULL CONSTRAINT [DF_privilege_isactive] DEFAULT ((1)),
      CONSTRAINT [PK_privilege] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.5</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[testuser_privilege] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [testuser_fk] [int] NOT NULL,
      [privilege_fk] [int] NOT NULL
    ) ON [PRIMARY]</command>
    <version>1.0.6</version>
  </entry>
  <entry>
    <command>ALTER TABLE [dbo].[testuser_privilege] ADD CONSTRAINT [PK_testuser_privilege] PRIMARY KEY CLUSTERED ([id])</command>
    <version>1.0.7</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[project] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [name] [nvarchar](100) NOT NULL,
      [isactive] [bit] NOT NULL CONSTRAINT [DF_project_isactive] DEFAULT ((1)),
      CONSTRAINT [PK_project] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.8</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[testuser_project] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [testuser_fk] [int] NOT NULL,
      [project_fk] [int] NOT NULL,
      CONSTRAINT [PK_testuser_project] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.9</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[requirement] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [project_fk] [int] NOT NULL,
      [name] [nvarchar](200) NOT NULL,
      [description] [text] NULL,
      [sortorder] [int] NOT NULL,
      [requirementtype_fk] [int] NULL,
      [isactive] [bit] NOT NULL CONSTRAINT [DF_requirement_isactive] DEFAULT ((1)),
      CONSTRAINT [PK_requirement] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.10</version>
  </entry>
  <entry>
    <command>CREATE INDEX [IX_requirement_project_fk] ON [dbo].[requirement] ([project_fk] ASC)</command>
    <version>1.0.11</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[systemvalue] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [name] [nvarchar](50) NOT NULL,
      [isactive] [bit] NOT NULL CONSTRAINT [DF_systemvalue_isactive] DEFAULT ((1)),
      CONSTRAINT [PK_systemvalue] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.12</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[defect] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [project_fk] [int] NOT NULL,
      [name] [nvarchar](200) NOT NULL,
      [description] [text] NULL,
      [createdate] [datetime] NOT NULL,
      [priority_sv_fk] [int] NOT NULL,
      [severity_sv_fk] [int] NOT NULL,
      [status_sv_fk] [int] NOT NULL,
      [isactive] [bit] NOT NULL CONSTRAINT [DF_defect_isactive] DEFAULT ((1)),
      CONSTRAINT [PK_defect] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.13</version>
  </entry>
  <entry>
    <command>CREATE INDEX [IX_defect_project_fk] ON [dbo].[defect] ([project_fk] ASC)</command>
    <version>1.0.14</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[defectnote] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [defect_fk] [int] NOT NULL,
      [project_fk] [int] NOT NULL,
      [description] [text] NULL,
      [notedate] [datetime] NOT NULL,
      [isactive] [bit] NOT NULL CONSTRAINT [DF_defectnote_isactive] DEFAULT ((1)),
      CONSTRAINT [PK_defectnote] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.15</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[testcase] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [project_fk] [int] NOT NULL,
      [name] [nvarchar](200) NOT NULL,
      [testtype_fk] [int] NOT NULL,
      [isactive] [bit] NOT NULL CONSTRAINT [DF_testcase_isactive] DEFAULT ((1)),
      CONSTRAINT [PK_testcase] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.16</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[testcasestep] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [testcase_fk] [int] NOT NULL,
      [name] [nvarchar](200) NOT NULL,
      [stepdescription] [text] NULL,
      [isactive] [bit] NOT NULL CONSTRAINT [DF_testcasestep_isactive] DEFAULT ((1)),
      CONSTRAINT [PK_testcasestep] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.17</version>
  </entry>
  <entry>
    <command>CREATE INDEX [IX_testcasestep_testcase_fk] ON [dbo].[testcasestep] ([testcase_fk] ASC)</command>
    <version>1.0.18</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[testcaserun] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [testcase_fk] [int] NOT NULL,
      [description] [text] NULL,
      [runstartdate] [datetime] NOT NULL,
      [runenddate] [datetime] NOT NULL,
      CONSTRAINT [PK_testcaserun] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.19</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[job] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [name] [nvarchar](100) NOT NULL,
      [isactive] [bit] NOT NULL CONSTRAINT [DF_job_isactive] DEFAULT ((1)),
      CONSTRAINT [PK_job] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.20</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[macro] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [name] [nvarchar](100) NOT NULL,
      [sortorder] [int] NOT NULL CONSTRAINT [DF_macro_sortorder] DEFAULT ((0)),
      [timestorun] [int] NOT NULL CONSTRAINT [DF_macro_timestorun] DEFAULT ((1)),
      [isactive] [bit] NOT NULL CONSTRAINT [DF_macro_isactive] DEFAULT ((1)),
      CONSTRAINT [PK_macro] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.21</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[job_macro] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [job_fk] [int] NOT NULL,
      [macro_fk] [int] NOT NULL,
      [sortorder] [int] NOT NULL,
      [timestorun] [int] NOT NULL,
      CONSTRAINT [PK_job_macro] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.22</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[step] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [macro_fk] [int] NOT NULL,
      [name] [nvarchar](100) NOT NULL,
      [steptype] [int] NOT NULL,
      [sortorder] [int] NOT NULL,
      CONSTRAINT [PK_step] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.23</version>
  </entry>
  <entry>
    <command>CREATE INDEX [IX_step_macro_fk] ON [dbo].[step] ([macro_fk] ASC)</command>
    <version>1.0.24</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[stepargument] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [step_fk] [int] NOT NULL,
      [argumentstring] [nvarchar](max) NULL,
      [argumentorder] [int] NOT NULL,
      CONSTRAINT [PK_stepargument] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.25</version>
  </entry>
  <entry>
    <command>sp_addlogin @loginame=AutomationUser, @passwd=Automation1</command>
    <version>1.0.26</version>
  </entry>
  <entry>
    <command>sp_adduser @loginame=AutomationUser</command>
    <version>1.0.27</version>
  </entry>
  <entry>
    <command>sp_addrolemember @rolename=db_owner, @membername=AutomationUser</command>
    <version>1.0.28</version>
  </entry>
  <entry>
    <command>INSERT INTO settings(debug, emailserver, emaillogin, emailpassword) VALUES (*****0*****, *****localhost*****, **********, **********)</command>
    <version>1.0.29</version>
  </entry>
  <entry>
    <command>INSERT INTO privilege(name) VALUES (*****Administrator*****), (*****Edit Projects*****), (*****Edit Requirements*****), (*****Edit Defects*****), (*****Edit Test Cases*****), (*****Run Macros*****)</command>
    <version>1.0.30</version>
  </entry>
  <entry>
    <command>INSERT INTO systemvalue(name) VALUES (*****Low*****), (*****Medium*****), (*****High*****), (*****Minor*****), (*****Major*****), (*****Critical*****), (*****Open*****), (*****In Progress*****), (*****Closed*****)</command>
    <version>1.0.31</version>
  </entry>
  <entry>
    <command>INSERT INTO testuser(firstname, lastname, username, password, emailaddress) VALUES (*****ADMIN*****, *****ADMIN*****, *****admin*****, *****KWk1l56ffmI=*****, *****admin@localhost*****)</command>
    <version>1.0.32</version>
  </entry>
  <entry>
    <command>INSERT INTO testuser_privilege(testuser_fk, privilege_fk) SELECT testuser.id, privilege.id FROM testuser, privilege WHERE testuser.username=*****admin*****</command>
    <version>1.0.33</version>
  </entry>
  <entry>
    <command>INSERT INTO project(name) VALUES (*****First Project*****)</command>
    <version>1.0.34</version>
  </entry>
  <entry>
    <command>INSERT INTO testuser_project(testuser_fk, project_fk) SELECT testuser.id, project.id FROM testuser, project WHERE testuser.username=*****admin***** AND project.name=*****First Project*****</command>
    <version>1.0.35</version>
  </entry>
  <entry>
    <command>CREATE TABLE [dbo].[defect_requirement] (
      [id] [int] IDENTITY(1,1) NOT NULL,
      [defect_fk] [int] NOT NULL,
      [requirement_fk] [int] NOT NULL,
      CONSTRAINT [PK_defect_requirement] PRIMARY KEY CLUSTERED ([id] ASC)
    ) ON [PRIMARY]</command>
    <version>1.0.36</version>
  </entry>
</database>
