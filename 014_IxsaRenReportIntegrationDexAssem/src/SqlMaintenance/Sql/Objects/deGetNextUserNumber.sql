/* 2019-04-03 */
-- The next free number for a system user (de00400).
create procedure [dbo].[deGetNextUserNumber] @NextUserNumber int out
/* with encryption */
as
begin
    set nocount on;
    select @NextUserNumber = isnull(max(DEX_ROW_ID), 0) + 1 from [dbo].[de00400];
end
