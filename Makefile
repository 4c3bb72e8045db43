# Builds bin/Pazl.exe with Mono's mcs; `make test` runs the NUnit tests under Xvfb.
SOURCES = $(shell find src stubs -name '*.cs')
TESTS = $(wildcard tests/*.cs)
MCS = mcs -sdk:4.8 -r:System.Windows.Forms.dll -r:System.Drawing.dll

all: bin/Pazl.exe

bin/Pazl.Form1.resources: src/Pazl/Form1.resx
	mkdir -p bin
	resgen $< $@

bin/Pazl.exe: $(SOURCES) bin/Pazl.Form1.resources
	$(MCS) -target:winexe -out:$@ -resource:bin/Pazl.Form1.resources,Pazl.Form1.resources $(SOURCES)

bin/Pazl.Tests.dll: $(TESTS) bin/Pazl.exe
	$(MCS) -target:library -out:$@ -r:bin/Pazl.exe -r:/usr/lib/cli/nunit.framework-2.6.3/nunit.framework.dll $(TESTS)

test: bin/Pazl.Tests.dll
	xvfb-run -a nunit-console -nologo -noshadow bin/Pazl.Tests.dll -xml=bin/TestResult.xml

clean:
	rm -rf bin

.PHONY: all test clean
