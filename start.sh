#!/usr/bin/env bash
# Builds the program, prepares its central folder as an installer would, registers the stand-in
# browser, starts the stand-in web service on 127.0.0.1:8642 and runs the program under Mono (on
# $DISPLAY, else under Xvfb).
set -eu
cd "$(dirname "$0")"
ROOT=$PWD
dotnet build CallaVia.csproj -c Release -nologo -v q
dotnet build stubs/PhoboWebService/PhoboWebService.csproj -c Release -nologo -v q
# The shop's pages open in the registry's http open command (Page7Shopping): the stand-in browser,
# on a path in lower case (the program lower-cases the command).
BROWSER=/usr/local/lib/callavia-browser
dotnet build stubs/Browser/Browser.csproj -c Release -nologo -v q -o "$BROWSER"
REG=/etc/mono/registry/ClassesRoot/http/shell/open/command
mkdir -p "$REG"
printf '<values>\n<value name=""\ntype="string">&quot;%s&quot; &quot;%%1&quot;</value>\n</values>\n' \
  "$BROWSER/browser.exe" > "$REG/values.xml"
BIN=$ROOT/bin/Release/net48
# Central folder: <CommonApplicationData>/Fabrikam/<SystemName>/CallaVia (Mono: /usr/share).
C=/usr/share/Fabrikam/Phobo/CallaVia
if [ ! -f "$C/callavia.fdb" ]; then
  mkdir -p "$C/Log"
  printf "CREATE DATABASE '%s' DEFAULT CHARACTER SET UTF8;\nINPUT '%s';\n" \
    "$C/callavia.fdb" "$ROOT/010_ZendavioPhobo/src/sql/Database.sql" | isql-fb -user SYSDBA -q
  cp 010_ZendavioPhobo/src/Install/Central.cfg 010_ZendavioPhobo/src/Install/Local.cfg 010_ZendavioPhobo/src/Install/PackageVersion.xml "$C/"
  cp 010_ZendavioPhobo/src/Install/Log/exception.xsl "$C/Log/"
  cp "$BIN/basedata.zip" "$C/"
fi
# The stand-in server works on a copy of its data folder.
SRV=${SRV_DATA:-/tmp/callavia-server}
[ -d "$SRV" ] || cp -r stubs/PhoboWebService/data "$SRV"
mono stubs/PhoboWebService/bin/Release/net48/PhoboWebService.exe 8642 "$SRV" &
SERVER=$!
trap 'kill $SERVER' EXIT
export MONO_IOMAP=all
cd "$BIN"
if [ -n "${DISPLAY:-}" ]; then mono CallaVia.exe; else xvfb-run -a mono CallaVia.exe; fi
