/* 2019-04-03 */
-- Copies the report description and layout of one report to another (de00901).
create procedure [dbo].[deCopyNote] @SourceGuid char(36), @TargetGuid char(36), @Success bit out
/* with encryption */
as
begin
    set nocount on;
    update t set t.zReportDescription = s.zReportDescription, t.zPicture = s.zPicture, t.zDateModified = convert(date, getdate())
    from [dbo].[de00901] t join [dbo].[de00901] s on s.zGuid = @SourceGuid where t.zGuid = @TargetGuid;
    set @Success = case when @@rowcount = 1 then 1 else 0 end;
end
