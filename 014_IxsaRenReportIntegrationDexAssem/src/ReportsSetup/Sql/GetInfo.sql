-- Every database of the server with its company name (the 'CompanyName' extended property, else the
-- database name), whether the add-in is installed there (de00901 exists) and whether the reports
-- login (@LoginNamePrefix + system database) is a user of it.
declare @Login sysname = @LoginNamePrefix + db_name();
declare @Info table (CompanyName varchar(128), DatabaseName varchar(128), IsAssignedToDatabase bit, IsProductInstalled bit, IsSystemDatabase bit, IsTestCompany bit);
declare @Name sysname, @Sql nvarchar(max);
declare Databases cursor local fast_forward for select name from sys.databases where database_id > 4 and state_desc = 'ONLINE' order by name;
open Databases;
fetch next from Databases into @Name;
while @@fetch_status = 0
begin
    set @Sql = N'select isnull((select convert(varchar(128), value) from ' + quotename(@Name) + N'.sys.extended_properties where class = 0 and name = ''CompanyName''), @Name), @Name,
        case when exists (select * from ' + quotename(@Name) + N'.sys.database_principals p join sys.server_principals s on s.sid = p.sid where s.name = @Login) then 1 else 0 end,
        case when object_id(''' + replace(quotename(@Name), '''', '''''') + N'.dbo.de00901'', ''U'') is not null then 1 else 0 end,
        case when @Name = db_name() then 1 else 0 end,
        case when exists (select * from [dbo].[de00490] where zUserID = ''\SYSTEM\'' and zUserDefaultType = ''TestCompany.'' + @Name and rtrim(zUserDefaultValue) = ''1'') then 1 else 0 end';
    insert @Info exec sp_executesql @Sql, N'@Name sysname, @Login sysname', @Name = @Name, @Login = @Login;
    fetch next from Databases into @Name;
end
close Databases;
deallocate Databases;
select CompanyName, DatabaseName, IsAssignedToDatabase, IsProductInstalled, IsSystemDatabase, IsTestCompany from @Info order by IsSystemDatabase desc, CompanyName;
