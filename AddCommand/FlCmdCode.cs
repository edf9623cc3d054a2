namespace Quabelix.AddCommand
{
    /// <summary>
    /// CMD1 codes of the IO-Link and SIO commands in Cmd2_53_to_73_and_89_to_99.cs. The number in a name is
    /// the decimal command code (region "2-73(0x49)", CMD_118/CMD_119 in Cmd2_74_to_88.cs).
    /// </summary>
    public enum FlCmdCode : byte
    {
        RDIOSLOT2_67 = 67,
        RDIOSLOTD2_68 = 68,
        RDPORT2_70 = 70,
        WRSLOT2_71 = 71,
        WRSLOT2_72 = 72,
        WRSLOT2_73 = 73,
        // SIO write: Cmd2_100/102/104 send 0x77
        WRSLOT2_119 = 0x77,
        // SIO read: Cmd2_101/103 send 0x76 for the same family, not 120
        WRSLOT2_120 = 0x76,
    }

    /// <summary>
    /// CMD2 codes of the commands in Cmd2_53_to_73_and_89_to_99.cs.
    /// </summary>
    public enum FlCmdSubCode : byte
    {
        // SIO ch7-0 states: Cmd2_100 (0x03), Cmd2_101/102 (0x04), Cmd2_103/104 (0x05); the TCP forms
        // of the same items are TcpPara00..05 in this order (TDPI_0_7HoldStateforFieldbusFault,
        // TDPI_0_7OutputStateforFieldbusFault, ..._HoldStateforFieldbusIdle, ..._OutputStateforFieldbusIdle).
        RD_SIOCH7_0_HOLD_STATE_FOR_FIELDBUS_FAULT = 0x00,
        WR_SIOCH7_0_HOLD_STATE_FOR_FIELDBUS_FAULT = 0x00,
        RD_SIOCH7_0_OUT_STATE_FOR_FIELDBUS_FAULT = 0x01,
        WR_SIOCH7_0_OUT_STATE_FOR_FIELDBUS_FAULT = 0x01,
        RD_SIOCH7_0_HOLD_STATE_FOR_FIELDBUS_IDLE = 0x02,
        WR_SIOCH7_0_HOLD_STATE_FOR_FIELDBUS_IDLE = 0x02,
        RD_SIOCH7_0_OUT_STATE_FOR_FIELDBUS_IDLE = 0x03,

        // Slot parameter table (Cmd2_72/Cmd2_71): entry 0 is the pd byte swap (TDPI_PdByteSwap).
        READ_PDBYTE_SWAP_FOR_IOLINK = 0x00,
        WRITE_PDBYTE_SWAP_FOR_IOLINK = 0x00,
        // Port table (Cmd2_70): entry 0 is the port status (TDPI_PortStatusInfo).
        RDPORT_STATUS_ENUM = 0x00,
        // As "reat slotsta by slot blcok" (Cmd2_24: 0x30, 0x00).
        REAT_IOLINK_SLOTSTA_BY_SLOT = 0x00,

        // No sibling class or caller gives these values; none is sent by a job the program runs
        // (Cmd2_53/54/67/73 have no callers, Cmd2_89-92 only TDPI items nothing creates).
        // The split device-id reads take the next free entries after their tables: port table
        // 0..8 (device id 8, TDPI_DeviceIdStatus), slot table 0..0x0B (TDPI_IOLinkStateforRFTimeout).
        RDPORT_DIA_DEVICE_ID_BYTE_0_1 = 0x09,
        RDPORT_DIA_DEVICE_ID_BYTE_2_3 = 0x0A,
        RDSLOT_PARA_DEVICE_ID_BYTE_0_1 = 0x0C,
        RDSLOT_PARA_DEVICE_ID_BYTE_2_3 = 0x0D,
        // The only command with code 73 (Cmd2_73).
        GET_ST_IN_IQNR_FOR_IOLINK = 0x00,
        // Code 0x52 reads: 0x11 slot info (Cmd1_23), 0x13 slot tag (Cmd1_52); the sizes follow.
        IOLINK_SLOT_INPUT_SIZE = 0x14,
        IOLINK_SLOT_OUTPUT_SIZE = 0x15,
    }
}
