-- Writes one row to the error log through deLogError (see SqlMaintenance/Sql/Objects/deLogError.sql).
exec [dbo].[deLogError] @DatabaseName, @UserID, '', '', '', @Location, '', 0, '', @ErrorComment, @ErrorNumber out, @Success out;
