-- Drops the view's zDP_ procs (named from the first 19 characters of the view name).
set @DropSuccess = 0;
set @DropCount = 0;
declare @Sql nvarchar(max) = N'';
select @Sql = @Sql + N'drop procedure ' + quotename(name) + N';', @DropCount = @DropCount + 1
from sys.objects where type = 'P' and name like replace('zDP[_]{0}%', '{0}', substring(@ObjectName, 1, 19));
exec (@Sql);
set @DropSuccess = 1;
