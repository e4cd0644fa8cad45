#!/usr/bin/env bash
# Stand-in for the IIS deployment of the web services: lays out the service folder that
# DorviFen.Host.exe serves (mono DorviFen.Host.exe <siteFolder> [port]):
#   <site>/Web.config              005's Web.config and DorviFen.config (files directory)
#   <site>/bin/                    005's build output (with its satellite folders) and DorviFen.Host.exe
#   <site>/App_Data/Parser/        the converter program 002 (DorviFen.Common.Parser.exe, its config and dlls)
#   <site>/App_Data/Temp/          working folder of the converter calls
#   <site>/App_Data/Files/         files directory (setting FilesDirectory)
# Build first (dotnet build of 005, 002 and stubs/Host/Host.csproj). What is missing is named and skipped.
set -euo pipefail
if [ $# -ne 1 ]; then
	echo "usage: layout-site.sh <siteFolder>" >&2
	exit 1
fi
site=$1
root=$(cd "$(dirname "$0")/../.." && pwd)
service=$root/DorviFen.Server.Service
parser=$root/DorviFen.Common.Parser/bin/Debug

# copy <folder> <file>...: copies the files that exist into the folder, names the others
copy() {
	local folder=$1
	shift
	for file in "$@"; do
		if [ -e "$file" ]; then
			cp "$file" "$folder/"
		else
			echo "layout-site: $file not found, skipped" >&2
		fi
	done
}

mkdir -p "$site/bin" "$site/App_Data/Parser" "$site/App_Data/Temp" "$site/App_Data/Files"
chmod u+w "$site/App_Data/Temp" "$site/App_Data/Files"
copy "$site" "$service/Web.config" "$service/DorviFen.config"
cp -r "$service/bin/Debug/." "$site/bin/"
copy "$site/bin" "$root/stubs/Host/bin/Debug/DorviFen.Host.exe"
copy "$site/App_Data/Parser" "$parser/DorviFen.Common.Parser.exe" "$parser/DorviFen.Common.Parser.exe.config" "$parser"/*.dll
echo "layout-site: $site laid out"
