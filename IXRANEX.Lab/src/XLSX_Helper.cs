using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace IXRANEX.Lab
{
    /// <summary>
    /// Writes tables, single values and integer lists to a one-sheet .xlsx workbook, wrapping any
    /// failure in an InvalidOperationException.
    /// </summary>
    public static class XLSX_Helper
    {
        /// <summary>
        /// Row 1 holds the column names and each DataRow follows from row 2, with cells written in
        /// column order.
        /// </summary>
        public static void SaveToXLSX(string filename, DataTable dataTable)
        {
            try
            {
                //worksheetname is based on the filename
                String worksheetname = Path.GetFileNameWithoutExtension(filename);

                // File.Create truncates an existing file, so a failed export still leaves the
                // target file replaced.
                using (Stream stream = File.Create(filename))
                using (var document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))//Create create spreadsheat to save dataset
                {
                    WorkbookPart workbookPart = document.AddWorkbookPart();
                    workbookPart.Workbook = new Workbook();
                    WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    worksheetPart.Worksheet = new Worksheet(new SheetData());

                    Sheets sheets = document.WorkbookPart.Workbook.AppendChild(new Sheets());

                    //cap */ sheetname to 31 characters
                    string sheetname = worksheetname.Length < 31 ? worksheetname : worksheetname.Substring(0, 31);

                    //worksheet cannot contain any of ":\/?*[]"
                    sheetname = sheetname.Replace(':', '_');
                    sheetname = sheetname.Replace('\\', '_');
                    sheetname = sheetname.Replace('/', '_');
                    sheetname = sheetname.Replace('?', '_');
                    sheetname = sheetname.Replace('*', '_');

                    //worksheetname cannot start or end in "["
                    sheetname = sheetname.Replace('[', '_');
                    sheetname = sheetname.Replace(']', '_');

                    //worksheetname cannot start or end with an apostrophé
                    if (sheetname[0] == '\'')
                        sheetname = sheetname.Substring(1, sheetname.Length - 1);
                    if (sheetname.Length > 0 && sheetname[sheetname.Length - 1] == '\'')
                        sheetname = sheetname.Substring(0, sheetname.Length - 1);

                    // SheetId 1 and the relationship id tie this single sheet to its worksheet
                    // part; the name must already be a valid sheet name.
                    Sheet sheet = new Sheet() { Id = document.WorkbookPart.GetIdOfPart(worksheetPart), SheetId = 1, Name = sheetname };
                    sheets.Append(sheet);

                    //Data must be saved in worksheet.Worksheet<SheetData> part
                    SheetData sheetData = worksheetPart.Worksheet.GetFirstChild<SheetData>();

                    //Shared string table saves strings in a shared string item instead of cells - to reduce filesize
                    SharedStringTablePart shareStringPart;
                    // A newly created workbook has no shared string part, so this branch always
                    // creates one here.
                    if (document.WorkbookPart.GetPartsOfType<SharedStringTablePart>().Count() > 0)
                    {
                        shareStringPart = document.WorkbookPart.GetPartsOfType<SharedStringTablePart>().First();
                    }
                    else
                    {
                        shareStringPart = document.WorkbookPart.AddNewPart<SharedStringTablePart>();
                        // Seeds index 0 with an empty string so header names start at index 1.
                        InsertSharedStringItem("", shareStringPart);

                    }

                    //Index of Excel row
                    UInt32 rowIndex = 1;

                    /*Excel table header*/
                    /*Fill header text into all columns.*/
                    Row row = CreateRow(dataTable.Columns, rowIndex, shareStringPart);
                    sheetData.AppendChild(row);
                    rowIndex++;

                    //List of column types
                    List<Type> coltypes = new List<Type>();
                    foreach (DataColumn col in dataTable.Columns)
                        coltypes.Add(col.DataType);
                    // Column types come from the table schema rather than each value, so DBNull in
                    // an Int32 column reaches CreateCell, which writes it as empty text.
                    Type[] columnTypes = coltypes.ToArray();

                    /*Excel datarows*/
                    foreach (DataRow dRow in dataTable.Rows)
                    {
                        row = CreateRow(dRow, rowIndex, columnTypes, shareStringPart);
                        //Append data row to sheet
                        sheetData.AppendChild(row);
                        rowIndex++;
                    }


                }
            }
            //Open xml sdk used to save - throw error as invalidoperation
            catch (Exception e)
            {
                string msg = "Unable to open selected file.";
                // The inner exception is kept so the original Open XML or IO error remains
                // available to callers.
                throw new InvalidOperationException(msg + "\n" + e.Message, e);
            }
        }

        /// <summary>
        /// Writes one value into cell A1; its runtime type picks the cell kind, so null cannot be
        /// written.
        /// </summary>
        public static void SaveToXLSX(string filename, object val)
        {
            try
            {
                using (Stream stream = File.Create(filename))
                using (var document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))//Create create spreadsheat to save dataset
                {
                    WorkbookPart workbookPart = document.AddWorkbookPart();
                    workbookPart.Workbook = new Workbook();

                    WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    worksheetPart.Worksheet = new Worksheet(new SheetData());

                    Sheets sheets = document.WorkbookPart.Workbook.AppendChild(new Sheets());
                    Sheet sheet = new Sheet()
                    {
                        Id = document.WorkbookPart.GetIdOfPart(worksheetPart),
                        SheetId = 1,
                        Name = "mySheet"
                    };
                    sheets.Append(sheet);

                    //Data must be saved in worksheet.Worksheet<SheetData> part
                    SheetData sheetData = worksheetPart.Worksheet.GetFirstChild<SheetData>();

                    //Shared string table saves strings in a shared string item instead of cells - to reduce filesize
                    SharedStringTablePart shareStringPart;
                    if (document.WorkbookPart.GetPartsOfType<SharedStringTablePart>().Count() > 0)
                    {
                        shareStringPart = document.WorkbookPart.GetPartsOfType<SharedStringTablePart>().First();
                    }
                    else
                    {
                        shareStringPart = document.WorkbookPart.AddNewPart<SharedStringTablePart>();
                        InsertSharedStringItem("", shareStringPart);
                    }

                    //Index of Excel row & column
                    UInt32 rowIndex = 1;
                    UInt32 columnIndex = 1;

                    /*Excel datarows*/
                    Row row = CreateRow(val, rowIndex, columnIndex, shareStringPart);
                    //Append data row to sheet
                    sheetData.AppendChild(row);
                    rowIndex++;
                }
            }
            //Open xml sdk used to save - throw error as invalidoperation
            catch (Exception e)
            {
                string msg = "Unable to open selected file.";
                throw new InvalidOperationException(msg + "\n" + e.Message, e);
            }
        }
        /// <summary>
        /// Writes each integer down column A, starting at A1; an empty array gives an empty sheet.
        /// </summary>
        public static void SaveToXLSX(string filename, int[] values)
        {
            try
            {
                using (Stream stream = File.Create(filename))
                using (var document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))//Create create spreadsheat to save dataset
                {
                    WorkbookPart workbookPart = document.AddWorkbookPart();
                    workbookPart.Workbook = new Workbook();

                    WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    worksheetPart.Worksheet = new Worksheet(new SheetData());

                    Sheets sheets = document.WorkbookPart.Workbook.AppendChild(new Sheets());
                    Sheet sheet = new Sheet()
                    {
                        Id = document.WorkbookPart.GetIdOfPart(worksheetPart),
                        SheetId = 1,
                        Name = "mySheet"
                    };
                    sheets.Append(sheet);

                    //Data must be saved in worksheet.Worksheet<SheetData> part
                    SheetData sheetData = worksheetPart.Worksheet.GetFirstChild<SheetData>();

                    //Shared string table saves strings in a shared string item instead of cells - to reduce filesize
                    SharedStringTablePart shareStringPart;
                    if (document.WorkbookPart.GetPartsOfType<SharedStringTablePart>().Count() > 0)
                    {
                        shareStringPart = document.WorkbookPart.GetPartsOfType<SharedStringTablePart>().First();
                    }
                    else
                    {
                        shareStringPart = document.WorkbookPart.AddNewPart<SharedStringTablePart>();
                        InsertSharedStringItem("", shareStringPart);
                    }

                    //Index of Excel row
                    UInt32 rowIndex = 1;

                    /*Excel datarows*/
                    foreach (int val in values)
                    {
                        // Column is fixed at 1, so every value lands in column A of its own row.
                        Row row = CreateRow(val, rowIndex, 1, shareStringPart);
                        //Append data row to sheet
                        sheetData.AppendChild(row);
                        rowIndex++;
                    }
                }
            }
            //Open xml sdk used to save - throw error as invalidoperation
            catch (Exception e)
            {
                string msg = "Unable to open selected file.";
                throw new InvalidOperationException(msg + "\n" + e.Message, e);
            }
        }

        /*Create the header row with the column names of the table*/
        private static Row CreateRow(System.Data.DataColumnCollection dataColumnCollection, UInt32 excelRowIndex, SharedStringTablePart shareStringPart)
        {

            Row row = new Row() { RowIndex = excelRowIndex };

            UInt32 ColumnIndex = 1;

            foreach (DataColumn col in dataColumnCollection)
            {
                Int32 sharedStringIndex = InsertSharedStringItem(col.ColumnName, shareStringPart);
                // The cell stores the shared string index, not the text itself.
                Cell cell = new Cell() { CellValue = new CellValue(sharedStringIndex.ToString()), DataType = new EnumValue<CellValues>(CellValues.SharedString) };
                row.AppendChild(cell);
                ColumnIndex++;
            }

            return row;
        }
        /// <summary>
        /// Assumes columnTypes matches the row's columns one for one and in order, since index i
        /// addresses both.
        /// </summary>
        private static Row CreateRow(DataRow dRow, UInt32 excelRowIndex, Type[] columnTypes, SharedStringTablePart shareStringPart)
        { //add data to cells in new excel row
            Row row = new Row() { RowIndex = excelRowIndex };
            UInt32 ColumnIndex = 1;
            Int32 i = 0;


            foreach (Type valType in columnTypes)
            {
                var val = dRow[i];
                var cell = CreateCell(excelRowIndex, ColumnIndex, val, valType, shareStringPart);

                //Add newly create cell to rowxml
                row.AppendChild(cell);
                i++;
                ColumnIndex++;
            }

            return row;
        }

        /// <summary>
        /// Builds a row containing one cell at the given column.
        /// </summary>
        private static Row CreateRow(object value, UInt32 excelRowIndex, UInt32 columnIndex, SharedStringTablePart shareStringPart)
        {
            Row row = new Row() { RowIndex = excelRowIndex };
            var cell = CreateCell(excelRowIndex, columnIndex, value, shareStringPart);
            row.AppendChild(cell);
            return row;
        }
        private static Cell CreateCell(UInt32 excelRowIndex, UInt32 columnIndex, object val, SharedStringTablePart shareStringPart)
        {
            return CreateCell(excelRowIndex, columnIndex, val, val.GetType(), shareStringPart);
        }
        /// <summary>
        /// Compares exact types, so other numeric types such as Double or Int64 fall through to
        /// text cells.
        /// </summary>
        private static Cell CreateCell(UInt32 excelRowIndex, UInt32 columnIndex, object val, Type valType, SharedStringTablePart shareStringPart)
        {
            Cell cell = new Cell();
            // DBNull in an Int32 or UInt32 column can't be unboxed, and is written as text below.
            if (valType == Type.GetType("System.Int32") && !val.Equals(DBNull.Value))
            {
                cell = new NumberCell((int)val, GetCellReference(excelRowIndex, columnIndex));
            }
            else if (valType == Type.GetType("System.UInt32") && !val.Equals(DBNull.Value))
            {
                cell = new NumberCell((UInt32)val, GetCellReference(excelRowIndex, columnIndex));
            }
            else if (valType == Type.GetType("System.Single"))
            {
                float tempSingle = 0;
                // DBNull in a Single column becomes 0 and is written as a number.
                if (!val.Equals(DBNull.Value))
                {
                    tempSingle = (float)val;
                }
                // NaN and infinity cannot be stored as numbers in the file, so they are written as
                // #N/A.
                if (!float.IsNaN(tempSingle) && !float.IsInfinity(tempSingle))
                {
                    cell = new NumberCell(tempSingle, GetCellReference(excelRowIndex, columnIndex));
                }
                else
                {
                    cell = new ErrorCell(GetCellReference(excelRowIndex, columnIndex));
                }
            }
            else if (valType == Type.GetType("System.String"))
            {
                cell = new TextCell(val.ToString(), GetCellReference(excelRowIndex, columnIndex));
            }
            else
            {
                // Any other type, DBNull included, is written as its ToString text.
                cell = new TextCell(val.ToString(), GetCellReference(excelRowIndex, columnIndex));
            }

            return cell;
        }

        /// <summary>
        /// Converts a 1-based index to letters with no zero digit: 1 gives A, 26 gives Z, 27 gives
        /// AA, 28 gives AB.
        /// </summary>
        private static string getColumnName(uint columnIndex)
        {
            int dividend = (int)columnIndex;
            string columnName = string.Empty;

            while (dividend > 0)
            {
                // Subtracting 1 maps 1 to 26 onto 0 to 25, so 26 yields Z rather than rolling over
                // to another letter.
                int modifier = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modifier).ToString() + columnName;
                dividend = (dividend - modifier) / 26;
            }

            return columnName;
        }

        private static String GetCellReference(UInt32 rowIndex, UInt32 columnIndex)
        {
            // For example, row 3 and column 28 give AB3.
            return getColumnName(columnIndex) + rowIndex;
        }

        //SharedStringTable sends common string and replaces it with the string position in the array.
        //Allows use of text in multiple cells, and any text (except text that matches value of a number 00.00)
        private static Int32 InsertSharedStringItem(String text, SharedStringTablePart shareStringPart)
        {
            Int32 i = 0;

            if (shareStringPart.SharedStringTable == null)
                shareStringPart.SharedStringTable = new SharedStringTable();

            //Itterate through the shared StringTagble to locate the input text string
            foreach (var item in shareStringPart.SharedStringTable.Elements<SharedStringItem>())
            {
                //if the string is already in the table return the common string value
                if (item.InnerText == text)
                    return i;

                i++;
            }

            //if string wasn't found in ss table add it
            shareStringPart.SharedStringTable.AppendChild(new SharedStringItem(new Text(text)));
            // Saves the table after every insert so the part's stream always holds the current
            // list.
            shareStringPart.SharedStringTable.Save();

            return i;
        }
    }
}

//https://stackoverflow.com/questions/14831255/adding-cells-to-open-xml-spreadsheet-x-cell-cannot-be-read
//"Implementing by subclassing Cell is a easier way as it load and create the Cell object properly."
namespace IXRANEX.Lab
{
    /// <summary>
    /// Cell that keeps its text inline instead of in the shared string table.
    /// </summary>
    public class TextCell : DocumentFormat.OpenXml.Spreadsheet.Cell
    {
        public TextCell(string text, string cellReference)
        {
            this.CellReference = cellReference;
            this.DataType = CellValues.InlineString;
            this.InlineString = new InlineString { Text = new Text { Text = text } };
        }
    }

    public class NumberCell : DocumentFormat.OpenXml.Spreadsheet.Cell
    {
        //Convertion to string made in func below
        public NumberCell(string text, string cellReference)
        {
            this.CellReference = cellReference;
            this.DataType = CellValues.Number;
            this.CellValue = new CellValue(text);
        }
        public NumberCell(int value,  string cellReference) : this(value.ToString(), cellReference) { }
        public NumberCell(uint value, string cellReference) : this(value.ToString(), cellReference) { }
        /// <summary>
        /// Formats with en-US so the decimal separator is always a point whatever the current
        /// culture.
        /// </summary>
        public NumberCell(float value, string cellReference) : this(value.ToString(new System.Globalization.CultureInfo("en-US", false).NumberFormat), cellReference) { }
        public NumberCell(double value, string cellReference) : this(value.ToString(new System.Globalization.CultureInfo("en-US", false).NumberFormat), cellReference) { }
    }

    public class DateCell : DocumentFormat.OpenXml.Spreadsheet.Cell
    {
        public DateCell(DateTime dateTime, string cellReference)
        {
            DataType = CellValues.Date;
            StyleIndex = 1U;
            CellReference = cellReference;
            // A date cell holds its value as ISO 8601 text, the same in every culture.
            CellValue = new CellValue(dateTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Cell holding the #N/A error value, used when a number cannot be written.
    /// </summary>
    public class ErrorCell : DocumentFormat.OpenXml.Spreadsheet.Cell
    {
        public ErrorCell(string cellReference)
        {
            this.CellReference = cellReference;
            this.DataType = CellValues.Error;
            this.CellValue = new CellValue("#N/A");
        }
    }
    //StyleIndex 11
    public class HeaderCell : TextCell
    {
        public HeaderCell(string text, string cellReference) : base(text, cellReference)
        {
            this.StyleIndex = 11U;
        }

    }
}
