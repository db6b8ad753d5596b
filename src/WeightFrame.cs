/*
 * One weight frame as ScaleLink.TryParseWeight reads it from the scale: the status code, the
 * weight text with its sign, the unit, the active range and one flag per status letter. Empty is
 * the one shared frame that stands for "nothing received", and ScaleLink compares it by reference.
 */
namespace NorvaTec.Client
{
    // Jedno merenje sa vage, onako kako ga je ScaleLink pročitao.
    public class WeightFrame
    {
        public static readonly WeightFrame Empty = new WeightFrame();

        public string Status { get; set; } = "";
        public string Weight { get; set; } = "";
        public string Unit { get; set; } = "";
        public int ActiveRange { get; set; } = 1;

        public bool IsStable { get; set; }
        public bool IsOverload { get; set; }
        public bool IsUnderload { get; set; }
        public bool IsError { get; set; }
        public bool IsNet { get; set; }
        public bool IsNegative { get; set; }
        public bool IsTare { get; set; }
        public bool IsPresetTare { get; set; }
        public bool IsZero { get; set; }
        public bool IsBelowMin { get; set; }
        public bool IsNotCalibrated { get; set; }
        public bool IsStartZeroError { get; set; }
        public bool IsSettling { get; set; }
        public bool IsTempCompError { get; set; }
        public bool IsCalibrationUnlocked { get; set; }
        public bool IsAdcFault { get; set; }
        public bool IsDataFault { get; set; }

        // Preopterećenje, podopterećenje i greška prikazuju šifru statusa umesto broja.
        public string DisplayText
        {
            get { return IsOverload || IsUnderload || IsError ? Status : Weight; }
        }
    }
}
