/*
 * Configures a clean persistence supplier after showing a settings dialog. It swaps the system
 * default mapper between two known values, then sets the mapper for system types and installs a
 * new writer. TDefaultConfigureCleanPS is a second class that implements the same interface.
 */
using Elrevia.Eco.Persistence.DatabaseConfig;
using Elrevia.Eco.PersistenceMapper;
using Elrevia.Eco.PersistenceMapperInterfaces;
using Elrevia.Eco.FormBasedConfigureCleanPS;
using Rendalor.Eco.ChangePoint.Implementation;

namespace Elrevia.Eco.Internal.CleanPSConfigForm
{
  public partial class TWinForm4 : System.Windows.Forms.Form
  {
  }

  public partial class TFormBasedConfigureCleanPS : IConfigureCleanPS
  {
    public TFormBasedConfigureCleanPS()
    {
    }

    // Configures the given cleanPS according to whatever options you choose to implement.
    public void ConfigureCleanPS(TCleanPersistenceSupplier cleanPS)
    {
      TWinForm4 ConfigForm = new TWinForm4();
      try
      {
        ConfigForm.ShowDialog();
        // Swaps the two known mappers, so bpmGuru becomes bpmBoldIdPM and the reverse. Any other
        // value throws, which leaves the system-type mapper and the writer unchanged.
        switch ((int)cleanPS.PMappers.SystemDefaultPMapper)
        {
          case (int)TBoldSystemDefaultPMapper.bpmGuru:
            cleanPS.PMappers.SystemDefaultPMapper = TBoldSystemDefaultPMapper.bpmBoldIdPM;
            break;
          case (int)TBoldSystemDefaultPMapper.bpmBoldIdPM:
            cleanPS.PMappers.SystemDefaultPMapper = TBoldSystemDefaultPMapper.bpmGuru;
            break;
          default:
            throw new EBoldInternal("TFormBasedConfigureCleanPS.ConfigureCleanPS: Unknown PMapper used in clienttype construction based on a TCleanPersistenceSupplier.");
        }
        cleanPS.PMappers.PMapperForSystemTypes = TBoldSystemDefaultPMapper.bpmTopSortedIndexPM;
        cleanPS.Writer = new TBoldQueryFactoryWriter();
      }
      finally
      {
        // Runs even when the switch throws, so the form is always disposed.
        ConfigForm.Dispose();
      }
    }
  }
}

namespace Elrevia.Eco.Persistence.DatabaseConfig
{
  public partial class TDefaultConfigureCleanPS : IConfigureCleanPS
  {
    public TDefaultConfigureCleanPS()
    {
    }
  }
}
