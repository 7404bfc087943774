/*
 * Builds two kind rows the way chip.txt lays them out and loads them into the shared kind table.
 * It then places a copy of the second kind with its own position, level, earnings and parameters,
 * and serializes it to a byte stream. Finally it checks that a fresh Chip read from those bytes
 * carries both the placed values and the values that came from its kind's row.
 */
using data;
using java.io;
using Xunit;

namespace Game.Tests
{
	public class ChipTests
	{
		// one row of chip.txt, in the column order that Chip(int, string) reads
		private static string Row(int id, string name, int sizeW, int sizeH)
		{
			// All 88 columns start as "0" so that any column Chip(int, string) reads as a number
			// parses; the lines below overwrite only the columns whose text or value matters.
			string[] c = new string[88];
			for (int i = 0; i < c.Length; i++) c[i] = "0";
			c[0] = id.ToString(); c[1] = name; c[3] = "1"; c[5] = "0"; c[6] = "0";
			c[7] = ""; c[8] = sizeW.ToString(); c[9] = sizeH.ToString();
			for (int i = 10; i <= 16; i++) c[i] = "";
			c[14] = "1";                      // a ride
			c[17] = "-1"; c[29] = "3"; c[30] = "9"; c[48] = "100"; c[51] = "2"; c[52] = ""; c[53] = "1";
			c[56] = "5,5,0<br>15,5,0"; c[57] = "0,1"; c[58] = "1,1"; c[60] = ""; c[62] = "";
			c[63] = "わーい<br>たのしい"; c[64] = "25,25,25,25"; c[65] = "1,2,3,4"; c[66] = "1,50,3";
			c[72] = "-1"; c[73] = "";
			// Sets columns 76, 79, 82 and 85 to -1; the loop stops before 88.
			for (int i = 76; i < 88; i += 3) c[i] = "-1";
			return string.Join("\t", c);
		}

		[Fact]
		public void SerializedChipReadsBackWithItsKindPlaceLevelAndParameters()
		{
			// as BootForm loads chip.txt into the type table
			string[] rows = { Row(0, "ベンチ", 1, 1), Row(1, "観覧車", 2, 3) };
			main.AppData.chipData_ = new Chip[rows.Length];
			for (int i = 0; i < rows.Length; i++)
			{
				main.AppData.chipData_[i] = new Chip(i, rows[i]);
				main.AppData.chipData_[i].lv_ = 1;
			}
			// The kind table and its count are set before placing, because the chip read back is
			// expected to carry kind 1's name, paramSportMax_ (column 30's 9) and progressSta_
			// (column 65's 1,2,3,4).
			Chip.KIND_CHIP_ALL = rows.Length;

			Chip placed = new Chip();
			// The placed chip starts as a copy of kind 1, and its per-instance fields are
			// overwritten on the next lines.
			main.AppData.chipData_[1].Copy(placed);
			placed.x_ = 12; placed.y_ = 34; placed.z_ = 46; placed.dir_ = 1;
			placed.lv_ = 3; placed.exp_ = 250; placed.benefit_ = 1200; placed.useCount_ = 7;
			placed.pGrass_ = 2; placed.pWater_ = 4; placed.pStone_ = 6; placed.pMetal_ = 8;
			placed.haveSpot_.AddElement(5);

			ByteArrayOutputStream os = new ByteArrayOutputStream();
			placed.Serialize(os);
			Chip read = new Chip();
			read.Deserialize(new ByteArrayInputStream(os.ToByteArray()));

			Assert.Equal(1, read.kind_);
			Assert.Equal("観覧車", read.name_);
			Assert.Equal((12.0, 34.0, 46.0), (read.x_, read.y_, read.z_));
			Assert.Equal(1, read.dir_);
			Assert.Equal(3, read.lv_);
			Assert.Equal(250, read.exp_);
			Assert.Equal((1200, 7), (read.benefit_, read.useCount_));
			Assert.Equal(new[] { 2, 4, 6, 8 }, new[] { read.pGrass_, read.pWater_, read.pStone_, read.pMetal_ });
			Assert.Equal(5, read.haveSpot_.ElementAt(0));
			Assert.Equal(9, read.paramSportMax_);
			Assert.Equal(new[] { 1, 2, 3, 4 }, read.progressSta_);
		}
	}
}
