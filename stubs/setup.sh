# Sourced by stubs/start.sh and stubs/test.sh: installs what is missing (Debian packages), builds
# the solution and the spooler stand-in, sets up the printer, and exports what the program needs.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
export PRINTER=${PRINTER:-LabelPrinter}
export WINSPOOL_DIR=${WINSPOOL_DIR:-/tmp/dorvazo/spool}
export MONO_IOMAP=all
export LD_LIBRARY_PATH="$ROOT/stubs/winspool${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"

missing=()
for pkg in mono-complete libgdiplus xvfb trayer cups printer-driver-cups-pdf gcc; do
    dpkg -s "$pkg" >/dev/null 2>&1 || missing+=("$pkg")
done
if [ ${#missing[@]} -gt 0 ]; then
    echo "Installing ${missing[*]}"
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null || return 1
fi

dotnet build "$ROOT/DorvaZo.sln" -nologo -v q -clp:ErrorsOnly || return 1
gcc -shared -fPIC -O2 -o "$ROOT/stubs/winspool/libwinspool.Drv.so" "$ROOT/stubs/winspool/winspool.c" || return 1
mkdir -p "$WINSPOOL_DIR/$PRINTER"

# A cups-pdf printer of the same name takes what is printed through System.Drawing; each job's
# PDF gets its job number in front, so jobs with the same title do not overwrite each other.
sed -i 's/^#\?Label .*/Label 1/' /etc/cups/cups-pdf.conf
pgrep -x cupsd >/dev/null || cupsd || return 1
for i in $(seq 50); do lpstat -r >/dev/null 2>&1 && break; sleep 0.1; done
lpstat -p "$PRINTER" >/dev/null 2>&1 || lpadmin -p "$PRINTER" -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_noopt.ppd 2>/dev/null || return 1
PDF_DIR=$(eval echo "$(awk '$1 == "Out" {print $2}' /etc/cups/cups-pdf.conf)")
export PDF_DIR
