OUT := $(CURDIR)/out

.PHONY: build run test

build:
	dotnet build src/DriverInstallAction32/DriverInstallAction32.csproj -c Release -o $(OUT)
	gcc -shared -fPIC -o $(OUT)/libDIFxAPI.so stubs/DIFxAPI.c

run: build
	cd $(OUT) && mono DriverInstallAction32.exe

test: build
	bash tests/run.sh
