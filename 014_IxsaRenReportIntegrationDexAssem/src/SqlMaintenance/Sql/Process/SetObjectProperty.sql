-- Adds or replaces one extended property of an installed object (@ObjectType as in GetObjectInfo).
set @Success = 0;
declare @ObjectId int = object_id(@ObjectSqlName, case @ObjectType when 'StoredProcedure' then 'P' when 'ScalarFunction' then 'FN' when 'TableValuedFunction' then 'TF' when 'Trigger' then 'TR' when 'View' then 'V' end);
if @ObjectId is not null
begin
    declare @Schema sysname = object_schema_name(@ObjectId);
    declare @Level1 varchar(128) = case @ObjectType when 'StoredProcedure' then 'PROCEDURE' when 'View' then 'VIEW' when 'Trigger' then 'TRIGGER' else 'FUNCTION' end;
    declare @Parent sysname = (select object_name(parent_object_id) from sys.objects where object_id = @ObjectId and type = 'TR');
    if @Parent is not null
    begin
        if exists (select * from sys.extended_properties where class = 1 and minor_id = 0 and major_id = @ObjectId and name = @PropertyName)
            exec sys.sp_updateextendedproperty @name = @PropertyName, @value = @PropertyValue, @level0type = 'SCHEMA', @level0name = @Schema, @level1type = 'TABLE', @level1name = @Parent, @level2type = 'TRIGGER', @level2name = @ObjectSqlName;
        else
            exec sys.sp_addextendedproperty @name = @PropertyName, @value = @PropertyValue, @level0type = 'SCHEMA', @level0name = @Schema, @level1type = 'TABLE', @level1name = @Parent, @level2type = 'TRIGGER', @level2name = @ObjectSqlName;
    end
    else if exists (select * from sys.extended_properties where class = 1 and minor_id = 0 and major_id = @ObjectId and name = @PropertyName)
        exec sys.sp_updateextendedproperty @name = @PropertyName, @value = @PropertyValue, @level0type = 'SCHEMA', @level0name = @Schema, @level1type = @Level1, @level1name = @ObjectSqlName;
    else
        exec sys.sp_addextendedproperty @name = @PropertyName, @value = @PropertyValue, @level0type = 'SCHEMA', @level0name = @Schema, @level1type = @Level1, @level1name = @ObjectSqlName;
    set @Success = 1;
end
