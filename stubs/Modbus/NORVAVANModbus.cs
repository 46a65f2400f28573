// Stand-in for the maker's Modbus library (NORVAVAN.Modbus): a Modbus TCP server.
using System;

namespace NORVAVAN.Modbus
{
    public enum ModbusType { TCPIP }

    public class NORVAVANModbus
    {
        public bool IsStarted => throw new NotImplementedException();
        public void Start(ModbusType type, string connectString) => throw new NotImplementedException();
        public void Stop() => throw new NotImplementedException();
    }

    public static class NORVAVANRegisterData
    {
        public static void SetHoldingRegister(int count) => throw new NotImplementedException();
        public static void UpdateHoldingRegister(int address, short value) => throw new NotImplementedException();
        public static void UpdateHoldingRegister(int address, int value) => throw new NotImplementedException();
    }
}
