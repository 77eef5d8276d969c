-- Backup tables left by completed upgrades (their ProcessStepCompleted is Transform).
select object_name(b.major_id) as BackupTableSqlName, convert(varchar(128), b.value) as BackupOfTableSqlName
from sys.extended_properties b join sys.extended_properties s on s.major_id = b.major_id and s.class = 1 and s.minor_id = 0 and s.name = 'ProcessStepCompleted'
where b.class = 1 and b.minor_id = 0 and b.name = 'BackupOfTableSqlName' and convert(varchar(128), s.value) = 'Transform'
order by BackupTableSqlName;
