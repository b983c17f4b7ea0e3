#!/bin/bash
# Builds every part and runs the tests under Mono (WinForms' cursor needs a display: xvfb-run).
set -e
cd "$(dirname "$0")"
dotnet build UniversalBlogManager.slnx
xvfb-run -a dotnet test UniversalBlogManager.slnx --no-build
