#!/bin/bash
# A PDF printer queue for printing and print preview (Mono's printing needs an installed printer): starts CUPS
# when it isn't running and adds the queue "PDF" (cups-pdf) as the default printer.
running() { lpstat -r 2>/dev/null | grep -qx "scheduler is running"; }
running || { (setsid cupsd > /dev/null 2>&1 &); for i in $(seq 20); do running && break; sleep 0.5; done; }
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
