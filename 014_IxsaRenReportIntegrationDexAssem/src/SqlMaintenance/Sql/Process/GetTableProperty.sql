select @PropertyValue = convert(varchar(128), value) from sys.extended_properties
where class = 1 and minor_id = 0 and major_id = object_id(quotename(@TableSqlName), 'U') and name = @PropertyName;
