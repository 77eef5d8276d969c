-- The host's users reach tables through the DYNGRP role: delete, insert, references, select, update.
set @GrantSuccess = 0;
declare @Sql nvarchar(max) = N'grant delete, insert, references, select, update on ' + quotename(@TableSqlName) + N' to [DYNGRP];';
exec (@Sql);
set @PermissionsSet = '';
select @PermissionsSet = @PermissionsSet + '[' + p.type + ']' from sys.database_permissions p
where p.major_id = object_id(quotename(@TableSqlName), 'U') and p.grantee_principal_id = database_principal_id('DYNGRP') and p.state = 'G' and p.minor_id = 0
order by p.type;
set @PermissionsSet = replace(@PermissionsSet, ' ', '');
set @GrantSuccess = case when @PermissionsSet = '[DL][IN][RF][SL][UP]' then 1 else 0 end;
