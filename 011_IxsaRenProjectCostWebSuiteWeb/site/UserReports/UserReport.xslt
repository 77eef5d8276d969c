<?xml version="1.0" encoding="utf-8"?>
<!-- The user report (UserReportAspxPage): <Transactions ReportDateTime IncludeTime IncludeExpense>
     with <UserName>, <Time> and <Expense>, each holding <Transaction> rows of the report procedure's
     columns; shown as one table per section, its columns as the procedure returns them. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" omit-xml-declaration="yes" />
  <xsl:template match="/Transactions">
    <h1>Time and Expense Report: <xsl:value-of select="UserName" /></h1>
    <p class="reportDate"><xsl:value-of select="@ReportDateTime" /></p>
    <xsl:if test="@IncludeTime = 'yes'">
      <h2>Time</h2>
      <xsl:apply-templates select="Time" />
    </xsl:if>
    <xsl:if test="@IncludeExpense = 'yes'">
      <h2>Expense</h2>
      <xsl:apply-templates select="Expense" />
    </xsl:if>
  </xsl:template>
  <xsl:template match="Time | Expense">
    <xsl:choose>
      <xsl:when test="Transaction">
        <table>
          <tr>
            <xsl:for-each select="Transaction[1]/*">
              <th><xsl:value-of select="local-name()" /></th>
            </xsl:for-each>
          </tr>
          <xsl:for-each select="Transaction">
            <tr>
              <xsl:for-each select="*">
                <td><xsl:value-of select="." /></td>
              </xsl:for-each>
            </tr>
          </xsl:for-each>
        </table>
      </xsl:when>
      <xsl:otherwise>
        <p>No transactions</p>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
