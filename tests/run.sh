#!/usr/bin/env bash
cd "$(dirname "$0")/.."
db=src/MoviesWcf/bin/Release/net48/MoviesDB.sqlite
rm -f $db
coproc bash run.sh > /tmp/movies.log 2>&1
for i in $(seq 120); do curl -s localhost:8080/Movies > /dev/null && break; sleep 1; done
pass=0 fail=0
t() {
    r=$(curl -s "${@:3}" "localhost:8080/$1")
    if [[ $r == $2 ]]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL $1: $r"; fi
}
t Movie/Alien '{*"MovieID":"tt0078748","MovieSeen":false*"Title":"Alien"*}'
t AddMovie/Alien true -d ''
t AddMovie/Nope false -d ''
t AddMovie/alien false -d ''
t Movies '\[{*"MovieID":"tt0078748","MovieSeen":false*}]'
t Movies/Seen '[]'
t Movie/Details/tt0078748 '{*"Title":"Alien"*}'
t Movie/Details/tt0 null
t 'RateMovie/?id=tt0&r=7' false -d ''
t 'RateMovie/?id=tt0078748&r=9' true -d ''
t Movies/Seen '\[{*"MovieID":"tt0078748","MovieSeen":true,"MyRate":"9"*}]'
t Movies '[]'
t Movie/alien '{*"MovieSeen":true,"MyRate":"9"*}'
t DeleteMovie/tt0078748 true -X DELETE
t Movie/Details/tt0078748 null
t DeleteMovie/tt0078748 false -X DELETE
echo >&${COPROC[1]}
wait $COPROC_PID
echo "$pass passed, $fail failed"
[ $fail = 0 ]
