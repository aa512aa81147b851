#!/bin/sh
# Start command of FWDownload.exe (013) under Mono. It first lays out the install tree from files that
# ship with the project, unless it is already there:
#   $FWD_HOME/PelsaRa/          program directory: Pelsara.xml (EthernetInstrumentIP 127.0.0.1, service
#                               password "service"), FW Utility Files (firmware named per 005's rules),
#                               Hardware Configuration (006's templates and snippets + the gas id snippet)
#   $FWD_HOME/registry/         Mono's registry (MONO_REGISTRY_PATH): the values PelsaraRegistry reads
# Usage:  [FWD_HOME=dir] [FWD_FAMILY=300|500] [FWD_MODEL=350x] [FWD_TYPE=X] run.sh [FWDownload arguments]
# Windows need a display:  xvfb-run -a 013_DRALARENFWDownload/run.sh /simulation 013_DRALARENFWDownload/simulation.xml
# Delete $FWD_HOME to start again from the shipped files.
set -e
here=$(cd "$(dirname "$0")" && pwd)
home=${FWD_HOME:-/tmp/fwdownload}
inst="$home/PelsaRa"
if [ ! -f "$inst/Pelsara.xml" ]; then
    mkdir -p "$inst"
    cp -r "$here/../006_DRALARENPelsaRaHardwareConfigura/Hardware Configuration" "$inst/"
    cp -r "$here/install/." "$inst/"
fi
reg="$home/registry/LocalMachine/software/gallevan torsano/pelsara/currentversion"
mkdir -p "$reg"
cat > "$reg/values.xml" <<VALUES
<values>
<value name="Program.Directory" type="string">$inst\\</value>
<value name="Instrument.Type" type="string">${FWD_TYPE:-X}</value>
<value name="Instrument.Family" type="string">${FWD_FAMILY:-300}</value>
<value name="Instrument.Model" type="string">${FWD_MODEL:-350x}</value>
</values>
VALUES
export MONO_REGISTRY_PATH="$home/registry" MONO_IOMAP=all
exec mono "$here/bin/Debug/FWDownload.exe" "$@"
