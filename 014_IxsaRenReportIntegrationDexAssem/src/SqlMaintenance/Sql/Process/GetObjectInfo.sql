-- An installed object (@ObjectType is the ObjectType name: StoredProcedure, ScalarFunction,
-- TableValuedFunction, Trigger or View) and the properties SetObjectProperty stamped on it.
declare @ObjectId int = object_id(@ObjectSqlName, case @ObjectType when 'StoredProcedure' then 'P' when 'ScalarFunction' then 'FN' when 'TableValuedFunction' then 'TF' when 'Trigger' then 'TR' when 'View' then 'V' end);
set @ObjectExists = case when @ObjectId is null then 0 else 1 end;
select @CreatedDate = create_date, @ModifiedDate = modify_date from sys.objects where object_id = @ObjectId;
select @CreatedByVersion = convert(varchar(128), value) from sys.extended_properties where class = 1 and minor_id = 0 and major_id = @ObjectId and name = 'CreatedByVersion';
select @DefinitionDate = convert(datetime, convert(varchar(30), value), 120) from sys.extended_properties where class = 1 and minor_id = 0 and major_id = @ObjectId and name = 'Date';
