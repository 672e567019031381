#!/bin/sh
# Stand-in for installing the Lync client: records it for the current user as Windows records an
# installed program, an Uninstall entry with its DisplayName and DisplayVersion, here in Mono's
# registry (~/.mono/registry). Usage: sh stubs/Lync/install.sh 15.0.4420.1017
set -e
key="$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/uninstall/lync"
mkdir -p "$key"
printf '<values>\n<value name="DisplayName" type="string">Microsoft Lync 2013</value>\n<value name="DisplayVersion" type="string">%s</value>\n</values>\n' "${1:?the version to install}" > "$key/values.xml"
