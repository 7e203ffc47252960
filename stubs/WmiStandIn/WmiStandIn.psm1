# Stand-in for the Windows services that CheckComputer queries (WMI through Get-WmiObject, and netsh).
# It answers the classes, filter and query the program sends with this machine's own values, read from
# /proc, /sys/class/net, /etc/os-release, ip and dpkg-query, under the member names WMI uses.
# PowerShell loads it by itself when PSModulePath points at the stubs folder.

function Read-Text([string]$Path) {
    try { return ([System.IO.File]::ReadAllText($Path)).Trim() } catch { return $null }
}

function Get-Processor {
    $blocks = (Read-Text '/proc/cpuinfo') -split "\n\s*\n"
    $first = @{}
    foreach ($line in ($blocks[0] -split "\n")) {
        $pair = $line -split ':', 2
        if ($pair.Count -eq 2) { $first[$pair[0].Trim()] = $pair[1].Trim() }
    }
    $caption = $first['model name']
    if (-not $caption) { $caption = 'ARMv{0} implementer {1} part {2}' -f $first['CPU architecture'], $first['CPU implementer'], $first['CPU part'] }
    $clock = $null
    if ($first['cpu MHz']) { $clock = [int][double]::Parse($first['cpu MHz'], [cultureinfo]::InvariantCulture) }
    elseif ($khz = Read-Text '/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq') { $clock = [int]([long]$khz / 1000) }
    # Win32_Processor Architecture codes: 0 x86, 5 ARM, 9 x64, 12 ARM64.
    $arch = switch ([System.Runtime.InteropServices.RuntimeInformation]::OSArchitecture.ToString()) {
        'X86' { 0 } 'X64' { 9 } 'Arm' { 5 } 'Arm64' { 12 } default { 0xFFFF }
    }
    [pscustomobject]@{
        Caption           = $caption
        Architecture      = $arch
        AddressWidth      = [IntPtr]::Size * 8
        NumberOfCores     = ($blocks | Where-Object { $_ -match '^processor\s*:' }).Count
        CurrentClockSpeed = $clock
    }
}

function Get-PhysicalMemory {
    $kb = [long](((Read-Text '/proc/meminfo') -split "\n" | Where-Object { $_ -like 'MemTotal:*' }) -replace '\D', '')
    [pscustomobject]@{ BankLabel = 'MemTotal'; DataWidth = [IntPtr]::Size * 8; Capacity = $kb * 1024; Speed = $null }
}

function Get-OperatingSystem {
    $release = @{}
    foreach ($line in ((Read-Text '/etc/os-release') -split "\n")) {
        $pair = $line -split '=', 2
        if ($pair.Count -eq 2) { $release[$pair[0]] = $pair[1].Trim('"') }
    }
    # OSType 36 is LINUX in CIM_OperatingSystem; OSLanguage is a locale id.
    [pscustomobject]@{ Caption = $release['PRETTY_NAME']; OSLanguage = [cultureinfo]::CurrentCulture.LCID; OSType = 36 }
}

function Get-Product {
    $format = '${binary:Package}\t${Maintainer}\t${Version}\t${binary:Summary}\n'
    foreach ($line in (& dpkg-query -W -f $format 2>$null)) {
        $field = $line -split "`t"
        if ($field.Count -lt 4) { continue }
        [pscustomobject]@{ Name = $field[0]; Vendor = $field[1]; Version = $field[2]; Caption = $field[3]; IdentifyingNumber = $field[0] + '_' + $field[2] }
    }
}

function Get-NetworkAdapter {
    foreach ($dir in (Get-ChildItem '/sys/class/net' | Sort-Object { [int](Read-Text "$($_.FullName)/ifindex") })) {
        $path = $dir.FullName
        $mbits = Read-Text "$path/speed"
        $speed = $null
        if ($mbits -and [long]$mbits -gt 0) { $speed = [uint64]$mbits * 1000000 }
        $type = switch (Read-Text "$path/type") { '1' { 'Ethernet 802.3' } '772' { 'Loopback' } default { $_ } }
        [pscustomobject]@{
            NetConnectionID = $dir.Name
            DeviceID        = Read-Text "$path/ifindex"
            NetEnabled      = (Read-Text "$path/operstate") -eq 'up'
            Speed           = $speed
            AdapterType     = $type
        }
    }
}

function Get-AdapterConfiguration([int]$DeviceID) {
    $adapter = Get-NetworkAdapter | Where-Object { [int]$_.DeviceID -eq $DeviceID }
    if (-not $adapter) { return }
    $name = $adapter.NetConnectionID
    $addr = @(); $mask = @(); $dhcp = $false
    foreach ($line in (& ip -o addr show dev $name 2>$null)) {
        if ($line -match '\s(inet6?)\s+([^/\s]+)/(\d+)') {
            $addr += $Matches[2]
            if ($Matches[1] -eq 'inet') {
                $bits = [int]$Matches[3]
                $value = if ($bits -eq 0) { 0 } else { [uint32]::MaxValue -shl (32 - $bits) }
                $bytes = [BitConverter]::GetBytes([uint32]$value); [array]::Reverse($bytes)
                $mask += ([System.Net.IPAddress]::new($bytes)).ToString()
            } else { $mask += $Matches[3] }
            if ($line -match '\sdynamic\s') { $dhcp = $true }
        }
    }
    $gateway = @()
    foreach ($line in (& ip route show default dev $name 2>$null)) {
        if ($line -match '^default via (\S+)') { $gateway += $Matches[1] }
    }
    $config = [pscustomobject]@{
        Description      = $name
        DHCPEnabled      = $dhcp
        MTU              = [int](Read-Text "/sys/class/net/$name/mtu")
        IPAddress        = $null
        IPSubnet         = $null
        DefaultIPGateway = $null
    }
    # WMI hands these over as string arrays, or null when there is none.
    if ($addr.Count) { $config.IPAddress = [string[]]$addr; $config.IPSubnet = [string[]]$mask }
    if ($gateway.Count) { $config.DefaultIPGateway = [string[]]$gateway }
    $config
}

function Get-WmiObject {
    param(
        [Parameter(Position = 0)][string]$Class,
        [string]$Filter,
        [string]$Query,
        [string]$Namespace
    )
    if ($Query) {
        if ($Query -match '^\s*Associators\s+Of\s+\{Win32_NetworkAdapter\.DeviceID=(\d+)\}\s+WHERE\s+AssocClass\s*=\s*Win32_NetworkAdapterSetting\s*$') {
            return Get-AdapterConfiguration ([int]$Matches[1])
        }
        throw "Get-WmiObject: unsupported query: $Query"
    }
    $result = switch ($Class) {
        'Win32_Processor'        { Get-Processor }
        'Win32_PhysicalMemory'   { Get-PhysicalMemory }
        'Win32_OperatingSystem'  { Get-OperatingSystem }
        'Win32_Product'          { Get-Product }
        'Win32_NetworkAdapter'   { Get-NetworkAdapter }
        default { throw "Get-WmiObject: unsupported class: $Class" }
    }
    if ($Filter) {
        if ($Filter -notmatch '^\s*netconnectionid\s+is\s+not\s+null\s*$') { throw "Get-WmiObject: unsupported filter: $Filter" }
        $result = $result | Where-Object { $null -ne $_.NetConnectionID }
    }
    $result
}

function netsh {
    if (($args -join ' ') -ne 'interface ipv4 show subinterface') { throw "netsh: unsupported command: $args" }
    ''
    '   MTU  MediaSenseState   Bytes In  Bytes Out  Interface'
    '------  ---------------  ---------  ---------  -------------'
    foreach ($adapter in (Get-NetworkAdapter)) {
        $path = "/sys/class/net/$($adapter.NetConnectionID)"
        $state = if ($adapter.NetEnabled) { 1 } else { 5 }
        '{0,6}  {1,15}  {2,9}  {3,9}  {4}' -f (Read-Text "$path/mtu"), $state, (Read-Text "$path/statistics/rx_bytes"), (Read-Text "$path/statistics/tx_bytes"), $adapter.NetConnectionID
    }
    ''
}

Set-Alias -Name gwmi -Value Get-WmiObject
Export-ModuleMember -Function Get-WmiObject, netsh -Alias gwmi
