-- Signed-in users of the server, whether the company is marked as a test company ('TestCompany.<database>'
-- system row of de00490), and the server's date.
select @ActiveUserCount = count(distinct login_name) from sys.dm_exec_sessions where is_user_process = 1;
set @IsTestCompany = case when exists (select * from [dbo].[de00490] where zUserID = '\SYSTEM\' and zUserDefaultType = 'TestCompany.' + @CompanyDatabase and rtrim(zUserDefaultValue) = '1') then 1 else 0 end;
set @ServerDate = convert(date, getdate());
