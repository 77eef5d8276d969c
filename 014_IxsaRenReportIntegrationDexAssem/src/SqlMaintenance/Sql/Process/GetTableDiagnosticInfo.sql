-- Extended properties of the table (TableId 1) and of each of its backups (TableId 2 and up);
-- PropertyType 2 marks a property whose value disagrees with the current product version.
with Tables as (
    select object_id(quotename(@TableSqlName), 'U') as ObjectId, 1 as TableId
    union all
    select ep.major_id, 1 + row_number() over (order by object_name(ep.major_id)) from sys.extended_properties ep
    where ep.class = 1 and ep.minor_id = 0 and ep.name = 'BackupOfTableSqlName' and convert(varchar(128), ep.value) = @TableSqlName
)
select t.TableId, object_name(t.ObjectId) as TableSqlName, ep.name as PropertyName, convert(varchar(128), ep.value) as PropertyValue,
    case when ep.name = 'TableVersion' and convert(varchar(128), ep.value) <> @CurrentProductVersion then 2 else 1 end as PropertyType
from Tables t join sys.extended_properties ep on ep.major_id = t.ObjectId and ep.minor_id = 0 and ep.class = 1
where t.ObjectId is not null
order by t.TableId, ep.name;
