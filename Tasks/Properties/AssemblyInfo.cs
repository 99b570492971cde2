using System.Reflection;

// De versie staat als softwareversie op het tabblad "Algemeen" van de Excel-rapportage (TaskOpstellenExcelRap).
[assembly: AssemblyTitle("Tasks")]
[assembly: AssemblyVersion("1.0.0.0")]
