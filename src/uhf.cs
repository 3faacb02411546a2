using System.Windows.Forms;
using uhfreader.MyHelper;
using System.Collections.Concurrent;

namespace uhfreader
{
    #region 枚举定义

    //天线号
    public enum eAntennaNo
    {
        /// <summary>
        /// Each antenna is one bit, so callers can OR values together to pick several antennas at
        /// once. Antenna24 is bit 23.
        /// </summary>
        Antenna1 = 1,
        Antenna2 = 2,
        Antenna3 = 4,
        Antenna4 = 8,
        Antenna5 = 0x10,
        Antenna6 = 0x20,
        Antenna7 = 0x40,
        Antenna8 = 0x80,
        Antenna9 = 0x100,
        Antenna10 = 0x200,
        Antenna11 = 0x400,
        Antenna12 = 0x800,
        Antenna13 = 0x1000,
        Antenna14 = 0x2000,
        Antenna15 = 0x4000,
        Antenna16 = 0x8000,
        Antenna17 = 0x10000,
        Antenna18 = 0x20000,
        Antenna19 = 0x40000,
        Antenna20 = 0x80000,
        Antenna21 = 0x100000,
        Antenna22 = 0x200000,
        Antenna23 = 0x400000,
        Antenna24 = 0x800000
    }

    //波特率
    public enum eBaudrate
    {
        /// <summary>
        /// These values are codes for the reader, not rates; _115200bps is sent as 2.
        /// </summary>
        _9600bps = 0,
        _19200bps = 1,
        _115200bps = 2,
        _230400bps = 3,
        _460800bps = 4
    }

    //导航器上显示的数据内容
    public enum e6BReaderContent
    {
        Tid = 0,
        TID_UserData = 1,
        UserData = 2
    }

    //GB频点
    //1	20	0	0x03 0x14	_920_125f
    //2	21	1	0x03 0x15	920.375	
    //3	22	2	0x03 0x16	920.625	
    //4	23	3	0x03 0x17	920.875	
    //5	24	4	0x03 0x18	921.125	
    //6	25	5	0x03 0x19	921.375	
    //7	26	6	0x03 0x1A	921.625	
    //8	27	7	0x03 0x1B	921.875	
    //9	28	8	0x03 0x1C	922.125	
    //10	29	9	0x03 0x1D	922.375	
    //11	30	10	0x03 0x1E	922.625	
    //12	31	11	0x03 0x1F	922.875	
    //13	32	12	0x03 0x20	923.125	
    //14	33	13	0x03 0x21	923.375	
    //15	34	14	0x03 0x22	923.625	
    //16	35	15	0x03 0x23	923.875	
    //17	36	16	0x03 0x24	924.125	
    //18	37	17	0x03 0x25	924.375	
    //19	38	18	0x03 0x26	924.625	
    //20	39	19	0x03 0x27	924.875	

    public enum eGB_920_to_925MHz
    {
        /// <summary>
        /// The enum value is the zero-based channel index from the table above. Its column 4 is the
        /// two-byte code for each channel.
        /// </summary>
        _920_125f = 0,
        _920_375f = 1,
        _920_625f = 2,
        _920_875f = 3,
        _921_125f = 4,
        _921_375f = 5,
        _921_625f = 6,
        _921_875f = 7,
        _922_125f = 8,
        _922_375f = 9,
        _922_625f = 10,
        _922_875f = 11,
        _923_125f = 12,
        _923_375f = 13,
        _923_625f = 14,
        _923_875f = 15,
        _924_125f = 16,
        _924_375f = 17,
        _924_625f = 18,
        _924_875f = 19
    }

    //Korea频点
    //1	1	0	0x54 0x01	917.1MHz
    //2	2	1	0x54 0x02	917.3MHz
    //3	3	2	0x54 0x03	917.5MHz
    //4	4	3	0x54 0x04	917.7MHz
    //5	5	4	0x54 0x05	917.9MHz
    //6	6	5	0x54 0x06	918.1MHz
    //7	7	6	0x54 0x07	918.3MHz
    //8	8	7	0x54 0x08	918.5MHz
    //9	9	8	0x54 0x09	918.7MHz
    //10	10	9	0x54 0x0A	918.9MHz
    //11	11	10	0x54 0x0B	919.1MHz
    //12	12	11	0x54 0x0C	919.3MHz
    //13	13	12	0x54 0x0D	919.5MHz
    //14	14	13	0x54 0x0E	919.7MHz
    //15	15	14	0x54 0x0F	919.9MHz
    //16	16	15	0x54 0x10	920.1MHz
    //17	17	16	0x54 0x11	920.3MHz
    //18	18	17	0x54 0x12	920.5MHz
    //19	19	18	0x54 0x13	920.7MHz
    //20	20	19	0x54 0x14	920.9MHz
    //21	21	20	0x54 0x15	921.1MHz
    //22	22	21	0x54 0x16	921.3MHz
    //23	23	22	0x54 0x17	921.5MHz
    //24	24	23	0x54 0x18	921.7MHz
    //25	25	24	0x54 0x19	921.9MHz
    //26	26	25	0x54 0x1A	922.1MHz
    //27	27	26	0x54 0x1B	922.3MHz
    //28	28	27	0x54 0x1C	922.5MHz
    //29	29	28	0x54 0x1D	922.7MHz
    //30	30	29	0x54 0x1E	922.9MHz
    //31	31	30	0x54 0x1F	923.1MHz
    //32	32	31	0x54 0x20	923.3MHz

    public enum Korea_917_1_to_923_3MHz
    {
        /// <summary>
        /// Channels are spaced 0.2 MHz apart, so index n is 917.1 + 0.2n MHz; index 31 is 923.3.
        /// </summary>
        _917_100f = 0,
        _917_300f = 1,
        _917_500f = 2,
        _917_700f = 3,
        _917_900f = 4,
        _918_100f = 5,
        _918_300f = 6,
        _918_500f = 7,
        _918_700f = 8,
        _918_900f = 9,
        _919_100f = 10,
        _919_300f = 11,
        _919_500f = 12,
        _919_700f = 13,
        _919_900f = 14,
        _920_100f = 15,
        _920_300f = 16,
        _920_500f = 17,
        _920_700f = 18,
        _920_900f = 19,
        _921_100f = 20,
        _921_300f = 21,
        _921_500f = 22,
        _921_700f = 23,
        _921_900f = 24,
        _922_100f = 25,
        _922_300f = 26,
        _922_500f = 27,
        _922_700f = 28,
        _922_900f = 29,
        _923_100f = 30,
        _923_300f = 31
    }

    //Bra频点
    //1	1	0	0x51 0x01	902.75f
    //2	2	1	0x51 0x02	903.25f
    //3	3	2	0x51 0x03	903.75f
    //4	4	3	0x51 0x04	904.25f
    //5	5	4	0x51 0x05	904.75f
    //6	6	5	0x51 0x06	905.25f
    //7	7	6	0x51 0x07	905.75f
    //8	8	7	0x51 0x08	906.25f
    //9	9	8	0x51 0x09	906.75f
    //10	10	9	0x51 0x0A	907.25f
    //11	11	10	0x51 0x0B	915.25f
    //12	12	11	0x51 0x0C	915.75f
    //13	13	12	0x51 0x0D	916.25f
    //14	14	13	0x51 0x0E	916.75f
    //15	15	14	0x51 0x0F	917.25f
    //16	16	15	0x51 0x10	917.75f
    //17	17	16	0x51 0x11	918.25f
    //18	18	17	0x51 0x12	918.75f
    //19	19	18	0x51 0x13	919.25f
    //20	20	19	0x51 0x14	919.75f
    //21	21	20	0x51 0x15	920.25f
    //22	22	21	0x51 0x16	920.75f
    //23	23	22	0x51 0x17	921.25f
    //24	24	23	0x51 0x18	921.75f
    //25	25	24	0x51 0x19	922.25f
    //26	26	25	0x51 0x1A	922.75f
    //27	27	26	0x51 0x1B	923.25f
    //28	28	27	0x51 0x1C	923.75f
    //29	29	28	0x51 0x1D	924.25f
    //30	30	29	0x51 0x1E	924.75f
    //31	31	30	0x51 0x1F	925.25f
    //32	32	31	0x51 0x20	925.75f
    //33	33	32	0x51 0x21	926.25f
    //34	34	33	0x51 0x22	926.75f
    //35	35	34	0x51 0x23	927.25f

    public enum BRA_902_to_907MHz_and_BRA_915_to928MHz
    {
        /// <summary>
        /// Indexes 0 to 9 cover 902.75 to 907.25 MHz, and index 10 jumps to 915.25 MHz. A frequency
        /// cannot be computed by one formula across that jump.
        /// </summary>
        _902_75f = 0,
        _903_25f = 1,
        _903_75f = 2,
        _904_25f = 3,
        _904_75f = 4,
        _905_25f = 5,
        _905_75f = 6,
        _906_25f = 7,
        _906_75f = 8,
        _907_25f = 9,
        _915_25f = 10,
        _915_75f = 11,
        _916_25f = 12,
        _916_75f = 13,
        _917_25f = 14,
        _917_75f = 15,
        _918_25f = 16,
        _918_75f = 17,
        _919_25f = 18,
        _919_75f = 19,
        _920_25f = 20,
        _920_75f = 21,
        _921_25f = 22,
        _921_75f = 23,
        _922_25f = 24,
        _922_75f = 25,
        _923_25f = 26,
        _923_75f = 27,
        _924_25f = 28,
        _924_75f = 29,
        _925_25f = 30,
        _925_75f = 31,
        _926_25f = 32,
        _926_75f = 33,
        _927_25f = 34
    }

    //FCC频点
    //l	1	0	0x51 0x01	902.75f
    //l	2	1	0x51 0x02	903.25f
    //l	3	2	0x51 0x03	903.75f
    //l	4	3	0x51 0x04	904.25f
    //l	5	4	0x51 0x05	904.75f
    //l	6	5	0x51 0x06	905.25f
    //l	7	6	0x51 0x07	905.75f
    //l	8	7	0x51 0x08	906.25f
    //l	9	8	0x51 0x09	906.75f
    //l	10	9	0x51 0x0A	907.25f
    //l	11	10	0x51 0x0B	907.75f
    //l	12	11	0x51 0x0C	908.25f
    //l	13	12	0x51 0x0D	908.75f
    //l	14	13	0x51 0x0E	909.25f
    //l	15 14	0x51 0x0F	909.75f
    //l	16 15	0x51 0x10	910.25f
    //l	17 16	0x51 0x11	910.75f
    //l	18 17	0x51 0x12	911.25f
    //l	19 18	0x51 0x13	911.75f
    //l	20 19	0x51 0x14	912.25f
    //l	21 20	0x51 0x15	912.75f
    //l	22 21	0x51 0x16	913.25f
    //l	23 22	0x51 0x17	913.75f
    //l	24 23	0x51 0x18	914.25f
    //l	25 24	0x51 0x19	914.75f
    //l	26 25	0x51 0x1A	915.25f
    //l	27 26	0x51 0x1B	915.75f
    //l	28 27	0x51 0x1C	916.25f
    //l	29 28	0x51 0x1D	916.75f
    //l	30 29	0x51 0x1E	917.25f
    //l	31 30	0x51 0x1F	917.75f
    //l	32 31	0x51 0x20	918.25f
    //l	33 32	0x51 0x21	918.75f
    //l	34 33	0x51 0x22	919.25f
    //l	35 34	0x51 0x23	919.75f
    //l	36 35	0x51 0x24	920.25f
    //l	37 36	0x51 0x25	920.75f
    //l	38 37	0x51 0x26	921.25f
    //l	39 38	0x51 0x27	921.75f
    //l	40 39	0x51 0x28	922.25f
    //l	41 40	0x51 0x29	922.75f
    //l	42 41	0x51 0x2A	923.25f
    //l	43 42	0x51 0x2B	923.75f
    //l	44 43	0x51 0x2C	924.25f
    //l	45 44	0x51 0x2D	924.75f
    //l	46 45	0x51 0x2E	925.25f
    //l	47 46	0x51 0x2F	925.75f
    //l	48 47	0x51 0x30	926.25f
    //l	49 48	0x51 0x31	926.75f
    //l	50 49	0x51 0x32	927.25f
    public enum eFCC_902_to_928MHz
    {
        /// <summary>
        /// Channels are spaced 0.5 MHz apart: index n is 902.75 + 0.5n MHz, and index 49 is 927.25.
        /// </summary>
        _902_75f = 0,
        _903_25f = 1,
        _903_75f = 2,
        _904_25f = 3,
        _904_75f = 4,
        _905_25f = 5,
        _905_75f = 6,
        _906_25f = 7,
        _906_75f = 8,
        _907_25f = 9,
        _907_75f = 10,
        _908_25f = 11,
        _908_75f = 12,
        _909_25f = 13,
        _909_75f = 14,
        _910_25f = 15,
        _910_75f = 16,
        _911_25f = 17,
        _911_75f = 18,
        _912_25f = 19,
        _912_75f = 20,
        _913_25f = 21,
        _913_75f = 22,
        _914_25f = 23,
        _914_75f = 24,
        _915_25f = 25,
        _915_75f = 26,
        _916_25f = 27,
        _916_75f = 28,
        _917_25f = 29,
        _917_75f = 30,
        _918_25f = 31,
        _918_75f = 32,
        _919_25f = 33,
        _919_75f = 34,
        _920_25f = 35,
        _920_75f = 36,
        _921_25f = 37,
        _921_75f = 38,
        _922_25f = 39,
        _922_75f = 40,
        _923_25f = 41,
        _923_75f = 42,
        _924_25f = 43,
        _924_75f = 44,
        _925_25f = 45,
        _925_75f = 46,
        _926_25f = 47,
        _926_75f = 48,
        _927_25f = 49
    }

    //ETSI频点
    //1	1	0	0x61 0x01	865.7f
    //2	2	1	0x61 0x02	866.3f
    //3	3	2	0x61 0x03	866.9f
    //4	4	3	0x61 0x04	867.5f
    //5	5	4	0x61 0x05	868.1f

    public enum eETSI_866_to_868MHz
    {
        /// <summary>
        /// Channels are spaced 0.6 MHz apart: index n is 865.7 + 0.6n MHz.
        /// </summary>
        _865_7f = 0,
        _866_3f = 1,
        _866_9f = 2,
        _867_5f = 3,
        _868_1f = 4
    }

    //GB频点
    //1	28	0	0x5B 0x1C	840.625f
    //2	29	1	0x5B 0x1D	840.875
    //3	30	2	0x5B 0x1E	841.125
    //4	31	3	0x5B 0x1F	841.375
    //5	32	4	0x5B 0x20	841.625
    //6	33	5	0x5B 0x21	841.875
    //7	34	6	0x5B 0x22	842.125
    //8	35	7	0x5B 0x23	842.375
    //9	36	8	0x5B 0x24	842.625
    //10	37	9	0x5B 0x25	842.875
    //11	38	10	0x5B 0x26	843.125
    //12	39	11	0x5B 0x27	843.375
    //13	40	12	0x5B 0x28	843.625
    //14	41	13	0x5B 0x29	843.875
    //15	42	14	0x5B 0x2A	844.125
    //16	43	15	0x5B 0x2B	844.375

    public enum eGB_840_to_845MHz
    {
        /// <summary>
        /// Channels are spaced 0.25 MHz apart: index n is 840.625 + 0.25n MHz, and index 15 is
        /// 844.375.
        /// </summary>
        _840_625f = 0,
        _840_875f = 1,
        _841_125f = 2,
        _841_375f = 3,
        _841_625f = 4,
        _841_875f = 5,
        _842_125f = 6,
        _842_375f = 7,
        _842_625f = 8,
        _842_875f = 9,
        _843_125f = 10,
        _843_375f = 11,
        _843_625f = 12,
        _843_875f = 13,
        _844_125f = 14,
        _844_375f = 15
    }

    //GB 840-845MHz + 920-925MHz频点(顺序同ReaderConfig.InitDIC_RF的频段2)
    public enum eGB_920_to_925MHz_and_GB_840_to_845MHz
    {
        /// <summary>
        /// Indexes 0 to 15 are 840.625 to 844.375 MHz and indexes 16 to 35 are 920.125 to 924.875 MHz, 0.25 MHz apart.
        /// </summary>
        _840_625f = 0,
        _840_875f = 1,
        _841_125f = 2,
        _841_375f = 3,
        _841_625f = 4,
        _841_875f = 5,
        _842_125f = 6,
        _842_375f = 7,
        _842_625f = 8,
        _842_875f = 9,
        _843_125f = 10,
        _843_375f = 11,
        _843_625f = 12,
        _843_875f = 13,
        _844_125f = 14,
        _844_375f = 15,
        _920_125f = 16,
        _920_375f = 17,
        _920_625f = 18,
        _920_875f = 19,
        _921_125f = 20,
        _921_375f = 21,
        _921_625f = 22,
        _921_875f = 23,
        _922_125f = 24,
        _922_375f = 25,
        _922_625f = 26,
        _922_875f = 27,
        _923_125f = 28,
        _923_375f = 29,
        _923_625f = 30,
        _923_875f = 31,
        _924_125f = 32,
        _924_375f = 33,
        _924_625f = 34,
        _924_875f = 35
    }

    //JP频点
    public enum eJP_916_to_921MHz
    {
        /// <summary>
        /// Channels are spaced 1.2 MHz apart: index n is 916.8 + 1.2n MHz.
        /// </summary>
        _916_800f = 0,
        _918_000f = 1,
        _919_200f = 2,
        _920_400f = 3
    }

    //TW频点
    public enum eTW_922_to_927MHz
    {
        /// <summary>
        /// Channels are spaced 0.25 MHz apart: index n is 922.25 + 0.25n MHz.
        /// </summary>
        _922_250f = 0,
        _922_500f = 1,
        _922_750f = 2,
        _923_000f = 3,
        _923_250f = 4,
        _923_500f = 5,
        _923_750f = 6,
        _924_000f = 7,
        _924_250f = 8,
        _924_500f = 9,
        _924_750f = 10,
        _925_000f = 11,
        _925_250f = 12,
        _925_500f = 13,
        _925_750f = 14,
        _926_000f = 15,
        _926_250f = 16,
        _926_500f = 17,
        _926_750f = 18,
        _927_000f = 19,
        _927_250f = 20,
        _927_500f = 21,
        _927_750f = 22
    }

    //ID频点
    public enum eID_923_to_925MHz
    {
        /// <summary>
        /// Channels are spaced 0.25 MHz apart: index n is 923.125 + 0.25n MHz.
        /// </summary>
        _923_125f = 0,
        _923_375f = 1,
        _923_625f = 2,
        _923_875f = 3,
        _924_125f = 4,
        _924_375f = 5,
        _924_625f = 6,
        _924_875f = 7,
        _925_125f = 8
    }

    //RUS频点
    public enum eRUS_866_to_867MHz
    {
        /// <summary>
        /// Channels are spaced 0.2 MHz apart: index n is 866.6 + 0.2n MHz.
        /// </summary>
        _866_600f = 0,
        _866_800f = 1,
        _867_000f = 2,
        _867_200f = 3,
        _867_400f = 4
    }

    //频段，序号同ReaderConfig.GetReaderRF
    public enum eRF_Range
    {
        GB_920_to_925MHz = 0,
        GB_840_to_845MHz = 1,
        GB_920_to_925MHz_and_GB_840_to_845MHz = 2,
        FCC_902_to_928MHz = 3,
        ETSI_866_to_868MHz = 4,
        JP_916_to_921MHz = 5,
        TW_922_to_927MHz = 6,
        ID_923_to_925MHz = 7,
        RUS_866_to_867MHz = 8
    }

    //工作频点模式
    public enum eWF_Mode
    {
        /// <summary>
        /// 指定频点，发送 "0|频点,频点"
        /// </summary>
        Specified = 0,
        /// <summary>
        /// 自动，发送 "1"
        /// </summary>
        Auto = 1
    }

    //读卡类型
    public enum eReadType
    {
        /// <summary>
        /// 单次读卡
        /// </summary>
        Single = 0,
        /// <summary>
        /// 连续读卡，直到停止指令
        /// </summary>
        Inventory = 1
    }

    //6C锁定区域
    public enum eLockArea
    {
        DestroyPassword = 0,
        AccessPassword = 1,
        EPC = 2,
        TID = 3,
        UserData = 4
    }

    //6C锁定类型
    public enum eLockType
    {
        Unlock = 0,
        Lock = 1,
        PermanentUnlock = 2,
        PermanentLock = 3
    }

    //GB锁定区域(区号与Tag_GB写数据的区号相同)
    public enum eLockAreaGB
    {
        TagInfo = 0,
        Coding = 16,
        Security = 32,
        UserData = 48
    }

    //GB锁定类型
    public enum eLockTypeGB
    {
        Readable_Writable = 0,
        Readable_Unwritable = 1,
        Unreadable_Writable = 2,
        Unreadable_Unwritable = 3
    }

    //读写器工作方式
    public enum eWorkMode
    {
        Server = 0,
        Client = 1
    }

    //GPO端口
    public enum eGPO
    {
        GPO1 = 1,
        GPO2 = 2,
        GPO3 = 3,
        GPO4 = 4
    }

    //GPO电平
    public enum eGPOState
    {
        Low = 0,
        High = 1
    }

    //GPI端口
    public enum eGPI
    {
        GPI1 = 1,
        GPI2 = 2,
        GPI3 = 3,
        GPI4 = 4
    }

    //GPI触发开始条件
    public enum eTriggerStart
    {
        OFF = 0,
        Low_level = 1,
        High_level = 2,
        Rising_edge = 3,
        Falling_edge = 4,
        Any_edge = 5
    }

    //GPI触发后的读卡指令，见ReaderConfig.SetReaderGPIParam
    public enum eTriggerCode
    {
        Single_Antenna_read_EPC = 0,
        Single_Antenna_read_EPC_and_TID = 1,
        Double_Antenna_read_EPC = 2,
        Double_Antenna_read_EPC_and_TID = 3,
        Four_Antenna_read_EPC = 4,
        Four_Antenna_read_EPC_and_TID = 5,
        Eight_Antenna_read_EPC = 6,
        Eight_Antenna_read_EPC_and_TID = 7,
        Antenna12_read_EPC = 8,
        Antenna12_read_EPC_and_TID = 9,
        Antenna24_read_EPC = 10,
        Antenna24_read_EPC_and_TID = 11
    }

    //GPI触发停止条件
    public enum eTriggerStop
    {
        OFF = 0,
        Low_level = 1,
        High_level = 2,
        Rising_edge = 3,
        Falling_edge = 4,
        Any_edge = 5,
        /// <summary>
        /// 延时停止，延时时间单位10ms
        /// </summary>
        Delay = 6
    }

    //韦根开关
    public enum eWiegandSwitch
    {
        Close = 0,
        Open = 1
    }

    //韦根格式
    public enum eWiegandFormat
    {
        Wiegand26 = 0,
        Wiegand34 = 1,
        Wiegand66 = 2
    }

    //韦根输出内容
    public enum eWiegandDetails
    {
        end_of_the_EPC_data = 0,
        end_of_the_TID_data = 1
    }

    #endregion

}
