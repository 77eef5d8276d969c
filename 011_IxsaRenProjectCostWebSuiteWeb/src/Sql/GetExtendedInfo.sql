EXEC [dbo].[sp_GetExtendedInfo] @CompanyDbName = @CompanyDbName, @Company = @Company OUTPUT, @System = @System OUTPUT, @GPVersion = @GPVersion OUTPUT, @PCVersion = @PCVersion OUTPUT;
