#!/usr/bin/env bash
cd "$(dirname "$0")"
dotnet build -c Release -nologo -v q src/MoviesWcf || exit 1
out=src/MoviesWcf/bin/Release/net48
[ -f $out/MoviesDB.sqlite ] || sqlite3 $out/MoviesDB.sqlite < src/MoviesWcf/MoviesDB.sql
python3 stubs/omdb.py 2> /dev/null &
omdb=$!
mono $out/MoviesWcf.exe "$@"
kill $omdb
