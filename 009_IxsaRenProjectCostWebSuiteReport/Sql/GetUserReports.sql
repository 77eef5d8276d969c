-- The web-enabled reports (de00901) of the company database.
select rtrim(zGuid) as Id, rtrim(zReportName) as Title, rtrim(zReportDescription) as ReportDescription
from [dbo].[de00901]
where zWebEnabled = 1
order by zReportName;
