<?xml version="1.0" encoding="utf-8"?>
<!-- The body of the rejection alert (EmailAlerts): applied to <EmailAlert><UserID/><UserName/></EmailAlert>. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes" />
  <xsl:template match="/EmailAlert">
    <html>
      <body>
        <p>Dear <xsl:value-of select="UserName" /> (<xsl:value-of select="UserID" />),</p>
        <p>One or more of your time and expense transactions were rejected. Please review them in Project Cost Web Suite.</p>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
