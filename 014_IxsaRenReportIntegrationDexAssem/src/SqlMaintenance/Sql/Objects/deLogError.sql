/* 2019-04-03 */
-- Writes one row to the add-in's error log (de00990) and returns its number.
create procedure [dbo].[deLogError]
    @DatabaseName char(30), @UserID char(15), @TableName char(80), @KeyFieldValue1 char(80), @KeyFieldValue2 char(80),
    @Location char(80), @Operation char(30), @ErrorValue smallint, @WindowName char(80), @ErrorComment text,
    @ErrorNumber smallint out, @Success bit out
/* with encryption */
as
begin
    set nocount on;
    set @Success = 0;
    set @ErrorNumber = isnull((select max(zErrorNumber) from [dbo].[de00990]), 0) % 32767 + 1;
    insert [dbo].[de00990] (zErrorNumber, zDatabaseName, zUserID, zTableName, zKeyFieldValue1, zKeyFieldValue2, zLocation, zOperation, zErrorValue, zWindowName, zErrorComment, zErrorDate)
    values (@ErrorNumber, isnull(@DatabaseName, ''), isnull(@UserID, ''), isnull(@TableName, ''), isnull(@KeyFieldValue1, ''), isnull(@KeyFieldValue2, ''), isnull(@Location, ''), isnull(@Operation, ''), isnull(@ErrorValue, 0), isnull(@WindowName, ''), isnull(@ErrorComment, ''), getdate());
    set @Success = 1;
end
