using System;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using Xunit;

/// <summary>
/// The engine's constraint layer, which a table with constrained persistent fields starts: each field's
/// constraint and each table constraint checked on the record written, each field's default on a new record.
/// </summary>
public class ConstraintLayerTests
{
	/// <summary>The CRATES table (ID, KG, BAY) with persistent fields, not yet open.</summary>
	static TTable Crates(ShopDb db)
	{
		db.Database.Execute("CREATE TABLE CRATES (ID INTEGER PRIMARY KEY, KG INTEGER, BAY INTEGER)", null, false, IntPtr.Zero);
		TTable t = db.Table("CRATES");
		t.FieldDefs.Update();
		for (int i = 0; i < t.FieldDefs.Count; i++) t.FieldDefs[i].CreateField(t, null, t.FieldDefs[i].Name, true);
		return t;
	}

	[Fact]
	public void BreakingRecordIsRefusedWithTheConstraintsText()
	{
		using (var db = new ShopDb()) {
			TTable t = Crates(db);
			t.FieldByName("KG").CustomConstraint = "KG >= 0";
			t.FieldByName("KG").ConstraintErrorMessage = "no negative weight";
			TCheckConstraint bays = t.get_Constraints().Add();
			bays.CustomConstraint = "BAY BETWEEN 1 AND 9";
			bays.ErrorMessage = "no such bay";
			t.Open();
			var e = Assert.Throws<EDBEngineError>(() => t.InsertRecord(1, -3, 1));
			Assert.Contains("no negative weight", e.Message);
			Assert.Contains("no such bay", Assert.Throws<EDBEngineError>(() => t.InsertRecord(1, 3, 12)).Message);
			t.InsertRecord(2, 4, 1);
			t.Edit();
			t.FieldByName("KG").AsInteger = -1;
			Assert.Throws<EDBEngineError>(() => t.Post());
			t.Cancel();
			t.DisableConstraints();
			t.InsertRecord(3, -3, 1);
			t.EnableConstraints();
			Assert.Throws<EDBEngineError>(() => t.InsertRecord(4, -5, 1));
			t.Close();
			t.Open();
			Assert.Equal("2 4 1, 3 -3 1", ShopDb.Rows(t));
		}
	}

	[Fact]
	public void NewRecordTakesTheDefaultExpressions()
	{
		using (var db = new ShopDb()) {
			TTable t = Crates(db);
			t.FieldByName("BAY").DefaultExpression = "7";
			t.Open();
			t.Insert();
			Assert.Equal(7, t.FieldByName("BAY").AsInteger);
			t.FieldByName("ID").AsInteger = 1;
			t.FieldByName("KG").AsInteger = 5;
			t.Post();
			t.Close();
			t.Open();
			Assert.Equal("1 5 7", ShopDb.Rows(t));
		}
	}
}
