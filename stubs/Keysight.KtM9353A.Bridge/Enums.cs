// Stand-in for the driver's enums that bridge members take and return, in the API's own namespace.
namespace Keysight.KtM9353AEx
{
    public enum ABusNodeCategoryEx { Voltage, Temperature }

    public enum BoardFileTypeEx { Calibration, Fpga, Data }

    public enum FlashWriteTypeEx { Options, Calibration, All }

    public enum LogLevelEx { Error, Warning, Information, Debug }

    public enum Ltc3880PhaseEx { Phase0, Phase1 }

    public enum ModuleEventEx { SequencerDone, TriggerReceived, OverTemperature, PowerFault }

    public enum PlaybackStatusEx { Idle, Done }

    public enum SpiModeEx { Mode0, Mode1, Mode2, Mode3 }

    public enum TriggerDirectionEx { Input, Output }

    public enum TriggerDriveModeEx { PushPull, OpenDrain }

    public enum TriggerModeEx { Edge, Level }

    public enum TriggerPolarityEx { Positive, Negative }

    public enum TriggerPxiEx { None, Pxi0, Pxi1 }

    public enum TriggerResourceEx { FrontPanel, Pxi }

    public enum TriggerSourceEx { Software, FrontPanel, Pxi }

    public enum TriggerSynchronizationEx { Immediate, Synchronized }

    public enum TriggerTerminationEx { HighImpedance, FiftyOhm }

    public enum UpdateStatusEx { Complete, InProgress, Failed }
}
