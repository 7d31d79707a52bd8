// The start: runs every job of the three unit types on the network stand-in and prints what
// comes back.
using NetworkLayout;
using System;

var network = new NetworkStandIn();

void ShowHeld(NetworkNode node)
{
    foreach (var bank in network.Banks)
    {
        if (bank.Key.Address == node.Address)
        {
            Console.WriteLine($"    held in bank {bank.Key.Bank}: {BitConverter.ToString(bank.Value, 0, 8)}");
        }
    }
}

// Each call gets a new unit, so each unit has its handlers added once; ReadBanks raises the
// activation first, then the speed limit.
void RunJobs(MemoryBankDevice unit, NetworkNode node)
{
    Console.WriteLine($"{unit.GetType().Name} on node {node.Address}, used banks: {string.Join(", ", unit.UsedMemoryBanks())}");
    unit.ActivationRead += enabled => Console.WriteLine($"    read activation: {(enabled ? "on" : "off")}");
    unit.ValueRead += value => Console.WriteLine($"    read speed limit: {value}");
    Console.WriteLine("  switch on");
    unit.SetActivation(true, node);
    ShowHeld(node);
    Console.WriteLine("  set speed limit 87");
    // The limit is stored divided by SCALE_FACTOR, so 87 is held as 8 and reads back as 80.
    unit.SetValue(87, node);
    ShowHeld(node);
    Console.WriteLine("  read back");
    unit.ReadBanks(node);
    Console.WriteLine("  switch off");
    unit.SetActivation(false, node);
    ShowHeld(node);
    Console.WriteLine("  read back");
    unit.ReadBanks(node);
}

RunJobs(new PrimaryChannelAccess(network), new NetworkNode(1));

var secondaryNode = new NetworkNode(2);
var secondary = new SecondaryChannelAccess(network);
RunJobs(secondary, secondaryNode);
Console.WriteLine("  (the unit carries out the command entries; the stand-in only holds them)");
Console.WriteLine("  unit's own state: activation byte 0xF1, speed-limit byte 9; read back");
// Writing through Bank() skips the lock check and stands for the unit's own state: 0xF1 goes into
// bank 4 at offset 0, and 9 goes into bank 3 at offset 2, which reads back as 90.
network.Bank(secondaryNode, (ushort)BankLookup.Value(11))[BankLookup.Value(12)] = 0xF1;
network.Bank(secondaryNode, (ushort)BankLookup.Value(10))[BankLookup.Value(4)] = 9;
secondary.ReadBanks(secondaryNode);

RunJobs(new TertiaryChannelAccess(network), new NetworkNode(3));
