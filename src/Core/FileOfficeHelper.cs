using System.Data;
using NPOI.SS.UserModel;

namespace Ralvovo.Core
{
    public static class FileOfficeHelper
    {
        /// <summary>
        /// Reads a sheet of an .xls or .xlsx file into a table of text cells. With isFirstRowColumn the first row
        /// names the columns and is not a data row. Null when the file or sheet cannot be read.
        /// </summary>
        public static DataTable ReadExcelToDataTable(string filePath, string sheetName = null, bool isFirstRowColumn = true)
        {
            try
            {
                using var stream = File.OpenRead(filePath);
                using var workbook = WorkbookFactory.Create(stream);
                var sheet = string.IsNullOrEmpty(sheetName) ? workbook.GetSheetAt(0) : workbook.GetSheet(sheetName) ?? workbook.GetSheetAt(0);
                var table = new DataTable();
                var formatter = new DataFormatter();
                // A whole number in a numeric cell is written as its digits: the formatter gives 15-digit ids in scientific notation.
                Func<ICell, string> text = cell => cell?.CellType == CellType.Numeric && !DateUtil.IsCellDateFormatted(cell) && cell.NumericCellValue % 1 == 0 ? cell.NumericCellValue.ToString("0") : formatter.FormatCellValue(cell);
                int width = Enumerable.Range(sheet.FirstRowNum, sheet.LastRowNum - sheet.FirstRowNum + 1).Select(i => sheet.GetRow(i)?.LastCellNum ?? 0).DefaultIfEmpty((short)0).Max();
                var first = sheet.GetRow(sheet.FirstRowNum);
                for (int c = 0; c < width; c++)
                {
                    string name = isFirstRowColumn && first != null ? formatter.FormatCellValue(first.GetCell(c)) : "";
                    table.Columns.Add(name == "" || table.Columns.Contains(name) ? "column" + c : name);
                }
                for (int r = sheet.FirstRowNum + (isFirstRowColumn ? 1 : 0); r <= sheet.LastRowNum; r++)
                {
                    var row = sheet.GetRow(r);
                    if (row == null || row.Cells.All(x => formatter.FormatCellValue(x).Trim() == "")) continue;
                    table.Rows.Add(Enumerable.Range(0, width).Select(c => (object)text(row.GetCell(c))).ToArray());
                }
                return table;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
