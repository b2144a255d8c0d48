UTF-8
haus|1
(Substantiv)|Gebäude|Heim|Wohnhaus
familie|1
(Substantiv)|Sippe|Verwandtschaft
ort|2
(Substantiv)|Stelle|Platz
(Substantiv)|Ortschaft|Gemeinde
