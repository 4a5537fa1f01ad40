-- Schema and seed rows of the list page's metadata and of its two page sets' tables.
create or replace table sy_usr (af_row_id int auto_increment primary key, user_id text, user_pwd text, client_application text, default_dashboard int);
insert into sy_usr values (1, 'admin', 'admin', null, null), (2, 'ipp', 'ipp', 'ipp', null), (3, 'dash', 'dash', null, 1), (4, 'guest', 'guest', null, null);
create or replace table sy_pgs (af_row_id int auto_increment primary key, pageset_id text, pageset_name text);
insert into sy_pgs values (1, 'rep', 'Sales Representatives'), (2, 'dashboard_master', 'Dashboards');
create or replace table sy_pgs_icon (af_row_id int auto_increment primary key, pageset_id text, icon_type int, icon_path text);
insert into sy_pgs_icon values (1, 'rep', 2, 'Images/rep.gif');
create or replace table sy_pgs_acc (af_row_id int auto_increment primary key, pageset_id text, user_id text);
insert into sy_pgs_acc values (1, 'rep', 'admin'), (2, 'dashboard_master', 'admin'), (3, 'rep', 'ipp'), (4, 'rep', 'dash'), (5, 'dashboard_master', 'dash');
create or replace table sy_pg (af_row_id int auto_increment primary key, pageset_id int, page_table text, page_seq int);
insert into sy_pg values (1, 1, 'rep', 1), (2, 2, 'dashboard', 1);
create or replace table sy_pg_ctl (af_row_id int auto_increment primary key, page_id int, col_name text, ctl_caption text, ctl_seq int);
insert into sy_pg_ctl values (1, 1, 'rep_name', 'Name', 1), (2, 1, 'region', 'Region', 2), (3, 1, 'email', 'E-mail', 3), (4, 2, 'dashboard_name', 'Dashboard', 1);
create or replace table sy_pgs_mode (af_row_id int auto_increment primary key, pageset_id int, mode text, mode_col text);
insert into sy_pgs_mode values (1, 1, 'TV', 'manager_id'), (2, 1, 'CV', 'region');
create or replace table sy_acr (af_row_id int auto_increment primary key, acr_id int);
insert into sy_acr values (1, 72);
create or replace table sy_acr_mem (af_row_id int auto_increment primary key, acr_id int, mem_id text, mem_name text, mem_seq int);
insert into sy_acr_mem values (1, 1, 'LV', 'List View', 1), (2, 1, 'TV', 'Tree View', 2), (3, 1, 'CV', 'Category View', 3);
create or replace table sy_mnu (af_row_id int auto_increment primary key, menu_id text, menu_name text, pageset_id text, menu_click int, edit_page text);
insert into sy_mnu values (1, 'mnu_rep', 'Sales Representatives', 'rep', 1, 'DynamicScreen.aspx'), (2, 'mnu_rep_tree', 'Representatives by Manager', 'rep', 3, 'DynamicScreen.aspx'),
  (3, 'mnu_rep_region', 'Representatives by Region', 'rep', 4, 'DynamicScreen.aspx'), (4, 'mnu_dash', 'Dashboards', 'dashboard_master', 1, null);
create or replace table sy_mnu_log (af_row_id int auto_increment primary key, user_id text, menu_id text, click_time datetime);
create or replace table rep (af_row_id int auto_increment primary key, rep_name text, region text, email text, manager_id int);
insert into rep values (1, 'Helen Ward', 'North', 'helen@example.com', null), (2, 'Carl Moss', 'North', 'carl@example.com', 1),
  (3, 'Nina Park', 'South', 'nina@example.com', 1), (4, 'Zoe Adams', 'North', 'zoe@example.com', 2), (5, 'Abel Kent', 'South', 'abel@example.com', 3),
  (6, 'Ivan Lutz', 'West', 'ivan@example.com', 2), (7, 'Dora Finch', 'West', 'dora@example.com', 3), (8, 'Omar Reed', 'South', 'omar@example.com', 2),
  (9, 'Bella Cruz', 'North', 'bella@example.com', 3), (10, 'Paul Young', 'West', 'paul@example.com', 2), (11, 'Emma Stone', 'South', 'emma@example.com', 3),
  (12, 'Greg Hale', 'West', 'greg@example.com', 2);
create or replace table dashboard (af_row_id int auto_increment primary key, dashboard_name text, pageset_id text);
insert into dashboard values (1, 'Sales dashboard', 'rep'), (2, 'Region dashboard', 'rep');
