// Stand-in for the text data of a VLT drive: the texts behind the ids the stand-in drive answers with.
using System.Collections.Generic;

namespace Drive.Stub.Ddcp
{
    /// <summary>
    /// Texts of the stand-in drive by text id, in English, German and Finnish (null where the language has
    /// no text of its own). The DDCP language dictionaries of GARDEZO hold these texts.
    /// </summary>
    public static class DriveTexts
    {
        /// <summary>
        /// Id to { English, German, Finnish }.
        /// </summary>
        public static readonly IReadOnlyDictionary<int, string[]> Drive = new Dictionary<int, string[]>
        {
            // Menus: text, menu index text, help text.
            [1010] = new[] { "Load and Motor", "Last und Motor", "Kuorma ja moottori" },
            [1011] = new[] { "1-**", "1-**", "1-**" },
            [1012] = new[] { "Motor data and load settings", null, null },
            [1030] = new[] { "Reference / Ramps", "Sollwert / Rampen", "Ohjearvo / rampit" },
            [1031] = new[] { "3-**", "3-**", "3-**" },
            [1032] = new[] { "Reference limits and ramps", null, null },
            [1150] = new[] { "Drive Information", "Info/Wartung", "Taajuusmuuttajan tiedot" },
            [1151] = new[] { "15-**", "15-**", "15-**" },
            [1152] = new[] { "Operating data and identification", null, null },
            [1160] = new[] { "Data Readouts", "Datenanzeigen", "Datalukemat" },
            [1161] = new[] { "16-**", "16-**", "16-**" },
            [1162] = new[] { "Actual values of the drive", null, null },
            [1201] = new[] { "Quick Setup", "Inbetriebnahme-Menü", "Pika-asetus" },
            [1202] = new[] { "Q2", "Q2", "Q2" },
            [1203] = new[] { "The most used motor settings", null, null },
            [1210] = new[] { "Last 10 Changes", "Letzte 10 Änderungen", "10 viimeistä muutosta" },
            [1211] = new[] { "Q5-2", "Q5-2", "Q5-2" },
            [1212] = new[] { "Parameters changed last", null, null },
            [1300] = new[] { "Motor Data", "Motordaten", "Moottorin tiedot" },
            [1301] = new[] { "1-2*", "1-2*", "1-2*" },
            [1302] = new[] { "Nameplate data of the motor", null, null },
            [1303] = new[] { "Reference Limits", "Sollwertgrenzen", "Ohjearvon rajat" },
            [1304] = new[] { "3-0*", "3-0*", "3-0*" },
            [1305] = new[] { "Range and unit of the reference", null, null },
            [1306] = new[] { "Operating Data", "Betriebsdaten", "Käyttötiedot" },
            [1307] = new[] { "15-0*", "15-0*", "15-0*" },
            [1308] = new[] { "Running time and energy", null, null },
            [1309] = new[] { "Alarm Log", "Alarmspeicher", "Hälytysloki" },
            [1310] = new[] { "15-3*", "15-3*", "15-3*" },
            [1311] = new[] { "The last alarms", null, null },
            [1312] = new[] { "Drive Identification", "Typendaten", "Taajuusmuuttajan tunnistus" },
            [1313] = new[] { "15-4*", "15-4*", "15-4*" },
            [1314] = new[] { "Type, software and panel of the drive", null, null },
            [1315] = new[] { "Nameplate", "Typenschild", "Arvokilpi" },
            [1316] = new[] { "15-5*", "15-5*", "15-5*" },
            [1317] = new[] { "Serial number of the frequency converter", null, null },
            [1318] = new[] { "Option Ident.", "Optionen", "Optioiden tunnistus" },
            [1319] = new[] { "15-6*", "15-6*", "15-6*" },
            [1320] = new[] { "Options mounted in the drive", null, null },
            [1321] = new[] { "General Status", "Allgemeiner Status", "Yleinen tila" },
            [1322] = new[] { "16-1*", "16-1*", "16-1*" },
            [1323] = new[] { "Power, frequency, current and speed", null, null },
            // Parameters: name, help text.
            [2012] = new[] { "This Set-up Linked to", "Dieser Satz verknüpft mit", "Tämä asetus linkitetty" },
            [2013] = new[] { "Set-up whose values this set-up follows", null, null },
            [2014] = new[] { "Readout: Linked Set-ups", "Anzeige: Verknüpfte Parametersätze", "Lukema: linkitetyt asetukset" },
            [2015] = new[] { "Set-ups linked with each set-up", null, null },
            [2016] = new[] { "Readout: Prog. Set-ups / Channel", "Anzeige: Bearbeitungssatz/Kanal", "Lukema: ohjelm. asetukset/kanava" },
            [2017] = new[] { "Set-up each channel edits", null, null },
            [2018] = new[] { "Readout: actual setup", "Anzeige: Aktueller Satz", "Lukema: todellinen asetus" },
            [2019] = new[] { "Set-up the drive runs", null, null },
            [2020] = new[] { "Display Line 1.1 Small", "Displayzeile 1.1", "Näyttörivi 1.1 pieni" },
            [2021] = new[] { "Read-out shown in line 1.1", null, null },
            [2022] = new[] { "Display Line 1.2 Small", "Displayzeile 1.2", "Näyttörivi 1.2 pieni" },
            [2023] = new[] { "Read-out shown in line 1.2", null, null },
            [2024] = new[] { "Display Line 1.3 Small", "Displayzeile 1.3", "Näyttörivi 1.3 pieni" },
            [2025] = new[] { "Read-out shown in line 1.3", null, null },
            [2026] = new[] { "Display Line 2 Large", "Displayzeile 2", "Näyttörivi 2 suuri" },
            [2027] = new[] { "Read-out shown in line 2", null, null },
            [2028] = new[] { "Display Line 3 Large", "Displayzeile 3", "Näyttörivi 3 suuri" },
            [2029] = new[] { "Read-out shown in line 3", null, null },
            [2120] = new[] { "Motor Power [kW]", "Motornennleistung [kW]", "Moottorin teho [kW]" },
            [2121] = new[] { "Rated motor power from the nameplate", null, null },
            [2122] = new[] { "Motor Voltage", "Motornennspannung", "Moottorin jännite" },
            [2123] = new[] { "Rated motor voltage from the nameplate", null, null },
            [2124] = new[] { "Motor Frequency", "Motornennfrequenz", "Moottorin taajuus" },
            [2125] = new[] { "Rated motor frequency from the nameplate", null, null },
            [2300] = new[] { "Reference Range", "Sollwertbereich", "Ohjearvoalue" },
            [2301] = new[] { "Range of the reference signal", null, null },
            [2302] = new[] { "Reference/Feedback Unit", "Soll-/Istwerteinheit", "Ohjearvon yksikkö" },
            [2303] = new[] { "Unit of reference and feedback", null, null },
            [2304] = new[] { "Minimum Reference", "Minimaler Sollwert", "Minimiohjearvo" },
            [2305] = new[] { "Lowest value of the reference", null, null },
            [2306] = new[] { "Maximum Reference", "Max. Sollwert", "Maksimiohjearvo" },
            [2307] = new[] { "Highest value of the reference", null, null },
            [2313] = new[] { "Reference Site", "Sollwertvorgabe", "Ohjearvon paikka" },
            [2314] = new[] { "Where the reference comes from", null, null },
            [2500] = new[] { "Operating hours", "Betriebsstunden", "Käyttötunnit" },
            [2501] = new[] { "Hours the drive has run", null, null },
            [2502] = new[] { "kWh Counter", "Zähler-kWh", "kWh-laskuri" },
            [2503] = new[] { "Energy used by the drive", null, null },
            [2530] = new[] { "Alarm Log: Error Code", "Alarmspeicher: Fehlercode", "Hälytysloki: virhekoodi" },
            [2531] = new[] { "Code of each logged alarm", null, null },
            [2532] = new[] { "Alarm Log: Value", "Alarmspeicher: Wert", "Hälytysloki: arvo" },
            [2533] = new[] { "Value logged with each alarm", null, null },
            [2534] = new[] { "Alarm Log: Time", "Alarmspeicher: Zeit", "Hälytysloki: aika" },
            [2535] = new[] { "Running time at each alarm", null, null },
            [2540] = new[] { "FC Type", "FC-Typ", "FC-tyyppi" },
            [2541] = new[] { "Type code of the drive", null, null },
            [2542] = new[] { "Software Version", "Softwareversion", "Ohjelmistoversio" },
            [2543] = new[] { "Version of the drive software", null, null },
            [2544] = new[] { "Power Section", "Leistungsteil", "Tehoyksikkö" },
            [2545] = new[] { "Power size of the drive", null, null },
            [2546] = new[] { "Voltage", "Spannung", "Jännite" },
            [2547] = new[] { "Mains voltage range", null, null },
            [2548] = new[] { "LCP Id No", "LCP-Identifikation", "LCP-tunnus" },
            [2549] = new[] { "Ordering number and version of the panel", null, null },
            [2551] = new[] { "Frequency Converter Serial Number", "Typ Seriennummer", "Taajuusmuuttajan sarjanumero" },
            [2552] = new[] { "Serial number of the frequency converter", null, null },
            [2560] = new[] { "Option Mounted", "Option installiert", "Asennettu optio" },
            [2561] = new[] { "Option in each slot", null, null },
            [2563] = new[] { "Serial Number", "Seriennummer", "Sarjanumero" },
            [2564] = new[] { "Serial number of the drive", null, null },
            [2610] = new[] { "Power [kW]", "Leistung [kW]", "Teho [kW]" },
            [2611] = new[] { "Power the motor takes", null, null },
            [2613] = new[] { "Frequency", "Frequenz", "Taajuus" },
            [2614] = new[] { "Output frequency of the drive", null, null },
            [2616] = new[] { "Motor current", "Motorstrom", "Moottorin virta" },
            [2617] = new[] { "Output current of the drive", null, null },
            [2618] = new[] { "Speed [RPM]", "Drehzahl [UPM]", "Nopeus [rpm]" },
            [2619] = new[] { "Motor speed", null, null },
            // Choices.
            [3000] = new[] { "Min - Max", "Min - Max", "Min - Max" },
            [3001] = new[] { "-Max - +Max", "-Max - +Max", "-Max - +Max" },
            [3010] = new[] { "None", "Ohne", "Ei mitään" },
            [3011] = new[] { "%", "%", "%" },
            [3012] = new[] { "RPM", "UPM", "rpm" },
            [3013] = new[] { "Hz", "Hz", "Hz" },
            // Alarms: text, help text.
            [4002] = new[] { "Live zero error", "Signalfehler", "Nollasignaalivirhe" },
            [4003] = new[] { "The analog input signal is below half its minimum", null, null },
            [4004] = new[] { "Mains phase loss", "Netzunsymmetrie", "Verkon vaihevika" },
            [4005] = new[] { "A phase is missing on the supply side", null, null },
            [4013] = new[] { "Over current", "Überstrom", "Ylivirta" },
            [4014] = new[] { "The inverter peak current limit is exceeded", null, null },
            [4015] = new[] { "Earth fault", "Erdschluss", "Maasulku" },
            [4016] = new[] { "Current from the output phases to earth", null, null },
            // Alarm log quantities: text, help text.
            [5000] = new[] { "External reference", "Externer Sollwert", "Ulkoinen ohjearvo" },
            [5001] = new[] { "Reference at the alarm", null, null },
            [5002] = new[] { "Motor frequency", "Motorfrequenz", "Moottorin taajuus" },
            [5003] = new[] { "Output frequency at the alarm", null, null },
            [5004] = new[] { "Motor current", "Motorstrom", "Moottorin virta" },
            [5005] = new[] { "Output current at the alarm", null, null },
            [5006] = new[] { "Motor voltage", "Motorspannung", "Moottorin jännite" },
            [5007] = new[] { "Output voltage at the alarm", null, null },
            [5008] = new[] { "DC link voltage", "DC-Spannung", "Välipiirin jännite" },
            [5009] = new[] { "DC link voltage at the alarm", null, null },
            // Status lines.
            [6000] = new[] { "Hand On", "Hand On", "Käsikäyttö" },
            [6001] = new[] { "Off", "Off", "Pois" },
            [6002] = new[] { "Auto On", "Auto On", "Automaattikäyttö" },
            [6010] = new[] { "Running", "Motor läuft", "Käy" },
            [6011] = new[] { "Stopped", "Gestoppt", "Pysäytetty" },
            [6020] = new[] { "Local", "Ort", "Paikallinen" },
            [6021] = new[] { "Remote", "Fern", "Kauko" },
            // Wizard start.
            [7000] = new[] { "Motor Setup", "Motoreinstellung", "Moottorin asetus" },
            [7001] = new[] { "Guides through the motor data", null, null },
        };

        /// <summary>
        /// Texts of the wizard file's own dictionaries by wizard text id, { English, German }.
        /// </summary>
        public static readonly IReadOnlyDictionary<int, string[]> Wizard = new Dictionary<int, string[]>
        {
            [1] = new[] { "Welcome to the motor setup", "Willkommen zur Motoreinstellung" },
            [2] = new[] { "Press OK to start", "OK drücken zum Starten" },
            [3] = new[] { "Motor nameplate", "Typenschild" },
            [4] = new[] { "Enter the nameplate data", "Typenschilddaten eingeben" },
            [5] = new[] { "Application", "Anwendung" },
            [6] = new[] { "Select the driven load", "Last wählen" },
            [7] = new[] { "Pump", "Pumpe" },
            [8] = new[] { "Fan", "Lüfter" },
            [9] = new[] { "Conveyor", "Förderband" },
            [10] = new[] { "Ramp time", "Rampenzeit" },
            [11] = new[] { "Time from stop to full speed", "Zeit bis zur vollen Drehzahl" },
            [12] = new[] { "s", "s" },
            [13] = new[] { "Motor setup completed", "Motoreinstellung abgeschlossen" },
            [14] = new[] { "Press OK to finish", "OK drücken zum Beenden" },
        };

        /// <summary>
        /// The texts of one language column, leaving out ids the language has no text for.
        /// </summary>
        public static IDictionary<int, string> Column(IReadOnlyDictionary<int, string[]> texts, int column)
        {
            var result = new SortedDictionary<int, string>();
            foreach (var entry in texts)
            {
                if (entry.Value[column] != null)
                {
                    result.Add(entry.Key, entry.Value[column]);
                }
            }
            return result;
        }
    }
}
