#!/bin/sh
# Writes the Mono dllmap (System.Data.SQLite.dll.config) that stands in for the SQLite.Interop native library
# of System.Data.SQLite: every entry point the assembly binds there, under its hashed name, goes to the
# function of the same name in the interop library $2 when $2 exports it, else to the system libsqlite3.
# Usage: dllmap.sh System.Data.SQLite.dll libsqliteinterop.so > System.Data.SQLite.dll.config
monodis --implmap "$1" | EXPORTS=" $(nm -D --defined-only "$2" | awk '{ printf "%s ", $3 }')" LIB=$(basename "$2") awk '
BEGIN { print "<configuration>\n  <dllmap dll=\"SQLite.Interop.dll\" target=\"libsqlite3.so.0\">" }
/ SQLite\.Interop\.dll\)$/ {
    name = $0; sub(/.*::/, "", name); sub(/\(.*/, "", name)
    entry = $(NF - 1); sub(/^\(/, "", entry)
    if (seen[entry]++) next
    lib = index(ENVIRON["EXPORTS"], " " name " ") ? ENVIRON["LIB"] : "libsqlite3.so.0"
    printf "    <dllentry dll=\"%s\" name=\"%s\" target=\"%s\" />\n", lib, entry, name
}
END { print "  </dllmap>\n</configuration>" }'
