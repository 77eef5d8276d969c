-- The user databases of the server, the system database first.
select name as DatabaseName, convert(bit, case when name = db_name() then 1 else 0 end) as IsSystemDatabase
from sys.databases where database_id > 4 and state_desc = 'ONLINE'
order by IsSystemDatabase desc, DatabaseName;
