set @GrantSuccess = 0;
if object_id(@ObjectName, 'FN') is not null
begin
    declare @Sql nvarchar(max) = N'grant execute on ' + quotename(@ObjectName) + N' to [DYNGRP];';
    exec (@Sql);
    set @GrantSuccess = 1;
end
