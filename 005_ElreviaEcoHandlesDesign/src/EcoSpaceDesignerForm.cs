using System;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Services;

namespace Elrevia.Eco.Handles.Design
{
	/// <summary>
	/// What the object space's designer shows in its tray: the model validated (the project built first, as the IDE's
	/// options say), the database schema created, and evolved to the model in the evolution form, through the space's
	/// persistence mapper, each reported in the IDE's message view.
	/// </summary>
	public class EcoSpaceDesignerForm : Form
	{
		readonly DefaultEcoSpace ecoSpace;
		readonly ITypeResolutionService typeResolutionService;
		readonly Panel mainPanel = new Panel { Dock = DockStyle.Top, Height = 32 };
		readonly Button validate = new Button { Text = HandlesDesignResources.GetString("sValidateModel"), Dock = DockStyle.Left, Width = 120 };
		readonly Button createSchema = new Button { Text = HandlesDesignResources.GetString("sGenerateSchema"), Dock = DockStyle.Left, Width = 120 };
		readonly Button evolveSchema = new Button { Text = HandlesDesignResources.GetString("sEvolveSchema"), Dock = DockStyle.Left, Width = 120 };

		public EcoSpaceDesignerForm(DefaultEcoSpace ecoSpace, EcoSpaceDesigner designer, ITypeResolutionService typeResolutionService)
		{
			this.ecoSpace = ecoSpace;
			this.typeResolutionService = typeResolutionService;
			mainPanel.Controls.Add(evolveSchema);
			mainPanel.Controls.Add(createSchema);
			mainPanel.Controls.Add(validate);
			Controls.Add(mainPanel);
			validate.Click += delegate { ValidateModel(); };
			createSchema.Click += delegate { CreateSchema(); };
			evolveSchema.Click += delegate { EvolveSchema(); };
		}

		public Panel MainPanel()
		{
			return mainPanel;
		}

		/// <summary>The designed class: the root component's class where the space is the plain DefaultEcoSpace.</summary>
		string EcoSpaceTypeName()
		{
			IDesignerHost host = ecoSpace.Site == null ? null : (IDesignerHost)ecoSpace.Site.GetService(typeof(IDesignerHost));
			return ecoSpace.GetType() == typeof(DefaultEcoSpace) && host != null ? host.RootComponentClassName : ecoSpace.GetType().FullName;
		}

		void ValidateModel()
		{
			if (!ECOIDEOptions.AutomaticCompile())
				return;
			ITypeSystemService typeSystem = EcoSpaceDesignTimeUtils.GetTypeSystemProviderByTypeName(EcoSpaceTypeName(), typeResolutionService);
			if (typeSystem == null)
				return;
			StringCollection errors = new StringCollection();
			PersistenceMapperDb mapper = ecoSpace.PersistenceMapper as PersistenceMapperDb;
			bool valid = typeSystem.ValidateModel(errors, mapper == null ? null : mapper.SqlDatabaseConfig);
			foreach (string error in errors)
				MessageHelper.AddMessage(error);
			MessageHelper.AddMessage(HandlesDesignResources.GetString(valid ? "sModelValid" : "sModelInvalid"));
		}

		PersistenceMapperDb DatabaseMapper()
		{
			PersistenceMapperDb mapper = ecoSpace.PersistenceMapper as PersistenceMapperDb;
			if (mapper == null)
				MessageHelper.AddMessage(HandlesDesignResources.GetString("sNoDatabasePersistenceMapper"));
			return mapper;
		}

		void CreateSchema()
		{
			PersistenceMapperDb mapper = DatabaseMapper();
			if (mapper == null)
				return;
			mapper.CreateDataBaseSchema();
			MessageHelper.AddMessage(HandlesDesignResources.GetString("sSchemaCreated"));
		}

		/// <summary>The evolution form reports to the IDE's message view.</summary>
		void EvolveSchema()
		{
			PersistenceMapperDb mapper = DatabaseMapper();
			if (mapper == null)
				return;
			DBEvolutionForm.MessageDisplay = new MessageDisplay();
			DBEvolutionForm.EvolveDB(mapper, false);
		}
	}
}
