-- v1200TR.din: the records split for the reports (types as in v1200.sql).
CREATE TABLE TemelRapor (ID INTEGER PRIMARY KEY AUTOINCREMENT, Reader LONG, Tarih JETDATE, Saat JETDATE, CardID TEXT,
  TurID LONG DEFAULT 0, NoktaID LONG DEFAULT 0, PersonelID LONG DEFAULT 0, OlayID LONG DEFAULT 0, TypeID LONG DEFAULT 0);
CREATE UNIQUE INDEX TemelRaporKayit ON TemelRapor (Reader, CardID, Tarih, Saat);
