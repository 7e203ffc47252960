# Manifest of the WMI stand-in module (see WmiStandIn.psm1): it names what PowerShell may autoload.
@{
    RootModule        = 'WmiStandIn.psm1'
    ModuleVersion     = '1.0.0'
    GUID              = '5f0c6d3e-2b7a-4f1e-9a49-6c2f0d8e7b11'
    FunctionsToExport = @('Get-WmiObject', 'netsh')
    AliasesToExport   = @('gwmi')
    CmdletsToExport   = @()
    VariablesToExport = @()
}
