#!/usr/bin/env bash
# Runs the tests under Xvfb. The album test starts the whole program over its own database; the program's state is
# static per process, so it runs in a process of its own after the rest. Prints the runner's summary lines.
cd "$(dirname "$0")/.."
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
dll=tests/PhotoOrganizer.Tests/bin/Debug/net48/PhotoOrganizer.Tests.dll
export MONO_IOMAP=all
rc=0
xvfb-run -a mono $runner $dll -noclass PhotoOrganizer.Tests.Albums.AlbumTests || rc=1
xvfb-run -a mono $runner $dll -class PhotoOrganizer.Tests.Albums.AlbumTests || rc=1
exit $rc
