-- Adds or replaces one extended property of a table.
set @Success = 0;
if object_id(quotename(@TableSqlName), 'U') is not null
begin
    declare @Schema sysname = object_schema_name(object_id(quotename(@TableSqlName), 'U'));
    if exists (select * from sys.extended_properties where class = 1 and minor_id = 0 and major_id = object_id(quotename(@TableSqlName), 'U') and name = @PropertyName)
        exec sys.sp_updateextendedproperty @name = @PropertyName, @value = @PropertyValue, @level0type = 'SCHEMA', @level0name = @Schema, @level1type = 'TABLE', @level1name = @TableSqlName;
    else
        exec sys.sp_addextendedproperty @name = @PropertyName, @value = @PropertyValue, @level0type = 'SCHEMA', @level0name = @Schema, @level1type = 'TABLE', @level1name = @TableSqlName;
    set @Success = 1;
end
