#!/usr/bin/env bash
cd "$(dirname "$0")"
dotnet build -c Release -nologo -v q src/MoviesWcf || exit 1
out=src/MoviesWcf/bin/Release/net48
[ -f $out/MoviesDB.sqlite ] || sqlite3 $out/MoviesDB.sqlite < src/MoviesWcf/MoviesDB.sql
mono $out/MoviesWcf.exe "$@"
