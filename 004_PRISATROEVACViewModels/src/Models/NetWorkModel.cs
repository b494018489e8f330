/*
 * Holds one network setting as three text values, each starting empty rather than null.
 */
namespace PRISATRO.EVAC.ViewModels.Models
{
    public class NetWorkModel
    {
        public string IP { get; set; } = string.Empty;
        public string Subnetmask { get; set; } = string.Empty;
        public string Gateway { get; set; } = string.Empty;
    }
}
