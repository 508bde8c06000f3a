<?xml version="1.0" encoding="utf-8"?>
<!-- Shows an exception report of ApplicationLog.LogException (Log/exception_*.xml) in a browser. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/">
    <html>
      <head><title>CallaVia exception report</title></head>
      <body>
        <h3>CallaVia exception report</h3>
        <pre><xsl:value-of select="Exception" /></pre>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
