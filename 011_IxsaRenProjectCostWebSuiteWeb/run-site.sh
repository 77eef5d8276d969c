#!/usr/bin/env bash
# Lays out the web suite server (011 with 001 and 003) as IIS would serve it and starts it under
# Mono's xsp4 on 127.0.0.1. Usage: run-site.sh [site folder] (default: /tmp/ixsaren-websuite);
# PORT (default 9000); NOSTART=1 only lays the site out.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
site="${1:-/tmp/ixsaren-websuite}"
port="${PORT:-9000}"
artifacts="${ARTIFACTS:-/tmp/art-websuite-site}"

stubs="$here/../stubs"
for project in "$here/IxsaRen.ProjectCost.WebSuite.Web.csproj" "$stubs/AccountManagement/AccountManagement.csproj" "$stubs/Xsp4Host/Xsp4Host.csproj"; do
  dotnet build "$project" -c Release --artifacts-path "$artifacts" -nologo -v q
done
mkdir -p "$site/bin"
cp -r "$here/site/." "$site/"
cp "$artifacts"/bin/IxsaRen.ProjectCost.WebSuite.Web/release/*.dll "$site/bin/"
# Mono lacks System.DirectoryServices.AccountManagement: its stand-in goes into the site's bin.
cp "$artifacts"/bin/AccountManagement/release/System.DirectoryServices.AccountManagement.dll "$site/bin/"

cd "$site"
# The session key pair, made as the setup (004, SessionKey.Save) makes it: a 3072-bit RSA key
# with its private parameters, as XML in bin/SessionKey.xml. Generated here, never committed.
if [ ! -s bin/SessionKey.xml ]; then
  csharp -e 'using (var p = new System.Security.Cryptography.RSACryptoServiceProvider(3072)) System.IO.File.WriteAllBytes("bin/SessionKey.xml", System.Text.Encoding.ASCII.GetBytes(p.ToXmlString(true)));'
fi
# The Web API token key (appSettings SecurityKey): random per site, never committed.
if ! grep -q 'key="SecurityKey"' Web.config; then
  key="$(head -c 48 /dev/urandom | base64 | tr -d '\n/+=')"
  sed -i "s#<appSettings>#<appSettings>\n    <add key=\"SecurityKey\" value=\"$key\" />#" Web.config
fi

[ "${NOSTART:-}" = "1" ] && exit 0
# Mono 6.8's packaged xsp4 (4.2) stops at start-up (it needs TLS classes that Mono.Security no
# longer has); stubs/Xsp4Host stands in for it with the same command line. XSP=xsp4 uses the real one.
if [ "${XSP:-}" = "xsp4" ]; then
  exec env MONO_IOMAP=all xsp4 --address 127.0.0.1 --port "$port" --root "$site" --nonstop
fi
exec env MONO_IOMAP=all mono "$artifacts/bin/Xsp4Host/release/Xsp4Host.exe" --address 127.0.0.1 --port "$port" --root "$site" --nonstop
