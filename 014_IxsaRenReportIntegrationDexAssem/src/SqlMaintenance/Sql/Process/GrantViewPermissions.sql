set @GrantSuccess = 0;
if object_id(@ObjectName, 'V') is not null
begin
    declare @Sql nvarchar(max) = N'grant delete, insert, select, update on ' + quotename(@ObjectName) + N' to [DYNGRP];';
    exec (@Sql);
    set @GrantSuccess = 1;
end
