-- State of one product table and its upgrade backup. The structure is "name type(length,precision,scale) null|not null;"
-- per column in column order (DEX_ROW_ID excluded); the checksum is its SHA-1 in hex, as in OlympicSqlTables.xml.
declare @ObjectId int = object_id(quotename(@TableSqlName), 'U');
set @TableExists = case when @ObjectId is null then 0 else 1 end;
set @TableStructure = '';
select @TableStructure = @TableStructure + c.name + ' ' + t.name + '(' + convert(varchar(10), c.max_length) + ',' + convert(varchar(10), c.precision) + ',' + convert(varchar(10), c.scale) + ') ' + case when c.is_nullable = 1 then 'null' else 'not null' end + ';'
from sys.columns c join sys.types t on t.user_type_id = c.user_type_id
where c.object_id = @ObjectId and c.name <> 'DEX_ROW_ID' order by c.column_id;
set @TableChecksum = case when @ObjectId is null then '' when datalength(@TableStructure) > 8000 then 'TABLE STRUCTURE OVERFLOW' else lower(convert(varchar(128), hashbytes('SHA1', convert(varchar(8000), @TableStructure)), 2)) end;
set @FullyQualifiedName = case when @ObjectId is null then '' else quotename(db_name()) + '.' + quotename(object_schema_name(@ObjectId)) + '.' + quotename(@TableSqlName) end;
select @ReportedVersion = convert(varchar(128), value) from sys.extended_properties where major_id = @ObjectId and minor_id = 0 and class = 1 and name = 'TableVersion';
select @UpgradeStepCompleted = convert(varchar(128), value) from sys.extended_properties where major_id = @ObjectId and minor_id = 0 and class = 1 and name = 'ProcessStepCompleted';
set @RecordCount = 0;
if @ObjectId is not null
    select @RecordCount = sum(p.rows) from sys.partitions p where p.object_id = @ObjectId and p.index_id in (0, 1);
-- A backup is a table whose BackupOfTableSqlName property names this table.
declare @Backups table (ObjectId int, Name sysname);
insert @Backups select ep.major_id, object_name(ep.major_id) from sys.extended_properties ep
where ep.class = 1 and ep.minor_id = 0 and ep.name = 'BackupOfTableSqlName' and convert(varchar(128), ep.value) = @TableSqlName and objectproperty(ep.major_id, 'IsUserTable') = 1;
set @MultipleBackupsFound = case when (select count(*) from @Backups) > 1 then 1 else 0 end;
set @BackupTableExists = case when (select count(*) from @Backups) = 1 then 1 else 0 end;
declare @BackupId int = (select top 1 ObjectId from @Backups order by Name);
set @BackupTableSqlName = isnull((select top 1 Name from @Backups order by Name), '');
select @BackupDateTime = convert(datetime, convert(varchar(30), value), 120) from sys.extended_properties where major_id = @BackupId and minor_id = 0 and class = 1 and name = 'BackupDateTime';
select @BackupUpgradeStepCompleted = convert(varchar(128), value) from sys.extended_properties where major_id = @BackupId and minor_id = 0 and class = 1 and name = 'ProcessStepCompleted';
select @BackupOfVersion = convert(varchar(128), value) from sys.extended_properties where major_id = @BackupId and minor_id = 0 and class = 1 and name = 'BackupOfVersion';
set @BackupRecordCount = 0;
if @BackupId is not null
    select @BackupRecordCount = sum(p.rows) from sys.partitions p where p.object_id = @BackupId and p.index_id in (0, 1);
