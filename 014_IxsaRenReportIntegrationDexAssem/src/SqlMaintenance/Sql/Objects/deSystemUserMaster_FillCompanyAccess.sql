/* 2019-04-03 */
-- The databases a system user may use, kept as 'CompanyAccess.<database>' rows of de00490.
create procedure [dbo].[deSystemUserMaster_FillCompanyAccess] @UserID char(15)
/* with encryption */
as
begin
    set nocount on;
    select d.name as DatabaseName, convert(bit, case when u.zUserID is null then 0 else 1 end) as HasAccess
    from sys.databases d left join [dbo].[de00490] u on u.zUserID = @UserID and u.zUserDefaultType = 'CompanyAccess.' + d.name
    where d.database_id > 4 and d.name <> db_name()
    order by d.name;
end
