-- v1200.din: the definitions. Column types as the OLE DB stand-in reads them:
-- LONG Long (Int32), TEXT Text, YESNO Yes/No, JETDATE Date/Time (seconds since 1899-12-30).
CREATE TABLE Kart (ID INTEGER PRIMARY KEY AUTOINCREMENT, CardID TEXT, TypeID LONG, MemberID LONG);
CREATE TABLE Nokta (CardID LONG, Isim TEXT, Aciklama TEXT, TurID LONG DEFAULT 0);
CREATE TABLE Personel (CardID LONG, Isim TEXT, Aciklama TEXT);
CREATE TABLE Olay (CardID LONG, Isim TEXT, Aciklama TEXT);
CREATE TABLE Tur (TurID LONG, Isim TEXT, Uzunluk LONG, BaslangicID LONG DEFAULT 0, Tolerans LONG);
CREATE TABLE TurNokta (TurID LONG, NoktaID LONG);
CREATE TABLE Program (ID INTEGER PRIMARY KEY AUTOINCREMENT, TurID LONG, Baslangic JETDATE,
  Gun0 YESNO DEFAULT 0, Gun1 YESNO DEFAULT 0, Gun2 YESNO DEFAULT 0, Gun3 YESNO DEFAULT 0,
  Gun4 YESNO DEFAULT 0, Gun5 YESNO DEFAULT 0, Gun6 YESNO DEFAULT 0);
CREATE TABLE Okuyucu (SeriNo LONG, Isim TEXT);
CREATE TABLE Login (UserName TEXT, Pass TEXT, Yetki LONG);
CREATE TABLE Cesit (CardID LONG, Isim TEXT);
INSERT INTO Cesit VALUES (1, 'Nokta'), (2, 'Personel'), (3, 'Olay'), (4, 'Darbe'), (5, 'Bilinmeyen Kart'), (6, 'Diğer');
INSERT INTO Login VALUES ('admin', NULL, 2);
