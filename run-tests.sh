#!/bin/bash
# Builds every part, starts the test blog and runs the tests under Mono
# (WinForms' cursor needs a display: xvfb-run).
set -e
cd "$(dirname "$0")"
dotnet build UniversalBlogManager.slnx
tests/blog.sh start
# The stand-in for the outside web services (stubs/Services), with the key, stats data file and
# reports file that tests/app.config names.
mono stubs/Services/bin/Debug/net48/Services.exe http://127.0.0.1:8091/ test-api-key /tmp/ubm-stats.tsv /tmp/ubm-reports.txt &
SERVICES=$!
trap 'kill $SERVICES; tests/blog.sh stop' EXIT
# A zone away from UTC, so that the plug-in's local/GMT conversions are put to the test.
TZ=Europe/Berlin xvfb-run -a dotnet test UniversalBlogManager.slnx --no-build
