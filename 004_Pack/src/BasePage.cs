using System.Windows.Controls;

namespace Pack
{
    /// <summary>
    /// Pages that take live data override UpdateData and UpdateUI; both do nothing here.
    /// </summary>
    public class BasePage : Page
    {
        public FunctionCode pageFunctionCode = FunctionCode.None;
        public bool IsRunning { get; set; }
        public  virtual void UpdateData(FunctionCode code, object data, string msg)
        {
        }

        public virtual void UpdateUI()
        {
        }
    }
}
