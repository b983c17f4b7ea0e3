#!/bin/bash
# Builds every part, starts the test blog and runs the tests under Mono
# (WinForms' cursor needs a display: xvfb-run).
set -e
cd "$(dirname "$0")"
dotnet build UniversalBlogManager.slnx
tests/blog.sh start
trap 'tests/blog.sh stop' EXIT
# A zone away from UTC, so that the plug-in's local/GMT conversions are put to the test.
TZ=Europe/Berlin xvfb-run -a dotnet test UniversalBlogManager.slnx --no-build
